/*
 * show makes every object in its values array visible at once.
 */
using UnityEngine;

public class show_values : MonoBehaviour
{
    public GameObject[] values;

    public void show()
    {
        foreach (GameObject obj in values)
        {
            obj.SetActive(true);
        }
    }
}
