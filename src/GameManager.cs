/*
 * Shared level number and kill counts; player_won calls game_is_ended(true) on the InGameGUI
 * beside it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int level_no = 1;
    public static int soldier_killed;
    public static int humvee_destroyed;
    public static int heli_destroyed;

    public void player_won()
    {
        GetComponent<InGameGUI>().game_is_ended(true);
    }
}
