using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class jobs
{
    StringWriter log = new StringWriter();

    // Each test starts from a new player's saved values and the game's first statics.
    public jobs()
    {
        System.Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        InGameGUI.ads_counter = 0;
        GameManager.level_no = 1;
        GameManager.soldier_killed = GameManager.humvee_destroyed = GameManager.heli_destroyed = 0;
        GameManager1.make_character_selection = false;
        main_menu_1.mission_no = 0;
        read_date.dev_release = false;
        game_data.is_game_end = false;
    }

    InGameGUI level()
    {
        InGameGUI gui = scene.level().GetComponent<InGameGUI>();
        Host.run(1.5f);
        return gui;
    }

    [Fact]
    public void level_start_shows_health_crosshair_items_and_hands_the_player_its_shooting_objects()
    {
        PlayerPrefs.SetInt("ist_weapon_no", 2);
        PlayerPrefs.SetInt("air_strike_count", 3);
        PlayerPrefs.SetInt("medic_pack_count", 1);
        PlayerPrefs.SetInt("grenade_count", 2);
        InGameGUI gui = level();
        Assert.Equal("100", gui.health_value_count.text);
        Assert.Equal(1f, gui.health_img.fillAmount);
        Assert.Same(gui.cross_hair_sprites[2], gui.cross_hair.GetComponent<Image>().sprite);
        Assert.Equal(new[] { "3", "1", "2" }, new[] { gui.air_strike_count.text, gui.medi_kit_count.text, gui.grenade_count.text });
        Assert.Equal(gui.shooting_objs_to_set_in_player[1..], GameObject.FindGameObjectWithTag("Player").GetComponent<ShootBehaviour>().shooting_objs);
    }
}
