/*
 * Shifts content left by a level's x: a level at 900 puts content at -900.
 */
using UnityEngine;

public class scroll_to_level : MonoBehaviour
{
    public GameObject content;

    public void unlocked_level_is(GameObject level)
    {
        content.transform.localPosition = new Vector3(-level.transform.localPosition.x, 0, 0);
    }
}
