/*
 * Holds objects that CrossHairOn and CrossHairOff show or hide together; set_objs replaces them
 * with exactly three, and before it runs the empty array makes both toggles do nothing.
 */
using UnityEngine;

public class ShootBehaviour : MonoBehaviour
{
    public GameObject[] shooting_objs = new GameObject[0];

    public void set_objs(GameObject obj_1, GameObject obj_2, GameObject obj_3)
    {
        shooting_objs = new GameObject[] { obj_1, obj_2, obj_3 };
    }

    public void CrossHairOff()
    {
        foreach (GameObject obj in shooting_objs)
        {
            obj.SetActive(false);
        }
    }

    public void CrossHairOn()
    {
        foreach (GameObject obj in shooting_objs)
        {
            obj.SetActive(true);
        }
    }
}
