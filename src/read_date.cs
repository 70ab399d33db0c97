/*
 * dev_release is read once, when the class is first used, from whether dev_rel is 1.
 */
using UnityEngine;

public class read_date
{
    public static bool dev_release = PlayerPrefs.GetInt("dev_rel", 0) == 1;
}
