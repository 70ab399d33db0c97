/*
 * Keeps the HUD item counts matched to PlayerPrefs: Start, and every spend, read five saved counts
 * and pass them to set_items_gui_values on the first active InGameGUI. Each item method lowers its
 * saved count by one, and the medic kit then also calls health_changes(0).
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour
{
    void Start()
    {
        calculate_variable_values();
    }

    public void calculate_variable_values()
    {
        gui().set_items_gui_values(PlayerPrefs.GetInt("air_strike_count"), PlayerPrefs.GetInt("medic_pack_count"),
                                   PlayerPrefs.GetInt("shield_count"), PlayerPrefs.GetInt("saved_missiles"),
                                   PlayerPrefs.GetInt("grenade_count"));
    }

    public void bombard_enemies()
    {
        spend("air_strike_count");
    }

    public void use_medic_kit()
    {
        spend("medic_pack_count");
        gui().health_changes(0);
    }

    public void consume_grenade()
    {
        spend("grenade_count");
    }

    void spend(string item_count)
    {
        PlayerPrefs.SetInt(item_count, PlayerPrefs.GetInt(item_count) - 1);
        calculate_variable_values();
    }

    InGameGUI gui()
    {
        // Looked up again on every call, not kept.
        return (InGameGUI)FindObjectOfType(typeof(InGameGUI));
    }
}
