/*
 * Static game-end flag, plus ist_weapon_no read from PlayerPrefs, 0 when never saved.
 */
using UnityEngine;

public class game_data
{
    public static game_data Instance = new game_data();
    public static bool is_game_end;

    public int get_ist_weapon_no()
    {
        return PlayerPrefs.GetInt("ist_weapon_no", 0);
    }
}
