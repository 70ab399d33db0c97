/*
 * xUnit tests that drive the game through the stubbed engine: each builds a scene with scene.level
 * or scene.main_menu, runs frames with Host.run, presses buttons by SendMessage to the GUI object,
 * and checks saved values, statics and printed lines. Console output is captured in a
 * StringWriter, so scene loads, ads, sounds and opened URLs can be asserted as text. PlayerPrefs,
 * statics, Time and the Host lists are shared by the whole process, so parallel runs are off and
 * the constructor resets them; xUnit builds a new instance for each test, so that reset runs
 * before every test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class game_tests
{
    /// <summary>
    /// Collects everything printed; press clears it first, so each press returns only its own
    /// output.
    /// </summary>
    StringWriter log = new StringWriter();

    // Each test starts from a new player's saved values and the game's first statics.
    public game_tests()
    {
        // Also catches the stub's prints, which go through Console.WriteLine.
        System.Console.SetOut(log);
        // DeleteAll also rewrites the file empty, so counts saved by an earlier test or run do not
        // leak in.
        PlayerPrefs.DeleteAll();
        // Several tests leave the game paused at timeScale 0.
        Time.timeScale = 1f;
        InGameGUI.ads_counter = 0;
        GameManager.level_no = 1;
        GameManager.soldier_killed = GameManager.humvee_destroyed = GameManager.heli_destroyed = 0;
        GameManager1.make_character_selection = false;
        main_menu_1.mission_no = 0;
        // dev_release is set once from PlayerPrefs when its class is first used, so deleting prefs
        // does not reset it and it must be set here.
        read_date.dev_release = false;
        game_data.is_game_end = false;
    }

    InGameGUI level()
    {
        InGameGUI gui = scene.level().GetComponent<InGameGUI>();
        // 1.5 s is 48 frames of 1/32 s: enough for every Awake, Start and short delay to run
        // before the test looks.
        Host.run(1.5f);
        return gui;
    }

    // Presses a button as the example does, runs 1.5 s of frames, and returns what was printed.
    string press(InGameGUI gui, string button, object value = null)
    {
        log.GetStringBuilder().Clear();
        // A missing receiver is printed rather than thrown, so a mistyped button shows up only in
        // the returned text.
        gui.gameObject.SendMessage(button, value);
        Host.run(1.5f);
        return log.ToString();
    }

    /// <summary>
    /// Saved weapon 2 and item counts 3, 1 and 2 must show up in the HUD once the level has
    /// started.
    /// </summary>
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
        // fill gave shooting_objs_to_set_in_player four elements, so the slice [1..] has three,
        // the same count set_objs stores in ShootBehaviour.
        Assert.Equal(gui.shooting_objs_to_set_in_player[1..], GameObject.FindGameObjectWithTag("Player").GetComponent<ShootBehaviour>().shooting_objs);
    }

    [Fact]
    public void pause_freezes_the_game_and_resume_undoes_it()
    {
        InGameGUI gui = level();
        press(gui, "paused_btn_pressed");
        Assert.True(gui.pause_panel.activeInHierarchy && gui.adv_obj.activeInHierarchy);
        Assert.Equal((0f, 1), (Time.timeScale, gui.Mode));
        // Pausing hides the first object to disable, the cross-hair and the native panel, and
        // resuming must show all three again.
        Assert.False(gui.objs_to_disable[0].activeInHierarchy || gui.cross_hair.activeInHierarchy || gui.native_panel.activeInHierarchy);
        press(gui, "resume_pressed");
        Assert.False(gui.pause_panel.activeInHierarchy || gui.adv_obj.activeInHierarchy);
        Assert.Equal((1f, 0), (Time.timeScale, gui.Mode));
        Assert.True(gui.objs_to_disable[0].activeInHierarchy && gui.cross_hair.activeInHierarchy && gui.native_panel.activeInHierarchy);
    }

    /// <summary>
    /// Each row: button, scene it must load, level_no afterwards, and whether character selection
    /// is requested; only next_button_pressed raises level_no to 2.
    /// </summary>
    [Theory]
    [InlineData("restart_btn_pressed", "level", 1, false)]
    [InlineData("home_btn_pressed", "main_menu", 1, false)]
    [InlineData("next_button_pressed", "main_menu", 2, true)]
    [InlineData("upgrade_button_pressed", "main_menu", 1, true)]
    [InlineData("start_play", "level", 1, false)]
    public void scene_buttons_load_their_scene(string button, string scene_name, int level_no, bool character_selection)
    {
        InGameGUI gui = level();
        // Pausing time first checks that each button sets timeScale back to 1 as it leaves.
        Time.timeScale = 0f;
        // press runs 48 frames, far more than the five steps a stub load needs, so the scene has
        // switched by the time it returns.
        Assert.Contains("scene loaded: " + scene_name, press(gui, button));
        Assert.Equal(scene_name, SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((level_no, character_selection), (GameManager.level_no, GameManager1.make_character_selection));
    }

    [Fact]
    public void loading_screen_counts_up_then_holds_99_before_the_scene_switches()
    {
        InGameGUI gui = level();
        loading_text loading = gui.loading_obj.GetComponent<loading_text>();
        // Sent without press, so each following frame can be sampled one at a time.
        gui.gameObject.SendMessage("home_btn_pressed");
        int frames_at_99 = 0;
        var percentages = new System.Collections.Generic.List<int>();
        // Stops once the active scene is no longer level, or after 100 frames.
        for (int frame = 0; frame < 100 && SceneManager.GetActiveScene().name == "level"; frame++)
        {
            Host.frame();
            percentages.Add(int.Parse(loading.percentage_loaded.text.TrimEnd('%')));
            // Counts frames showing 99% with the bar at exactly 0.98; at least 15 of them are
            // expected before the switch.
            frames_at_99 += percentages[^1] == 99 && loading.loading_bar.fillAmount == 0.98f ? 1 : 0;
        }
        Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
        Assert.True(frames_at_99 >= 15);
        // The percentage must never go down and must take more than three values on the way.
        Assert.Equal(percentages.OrderBy(p => p), percentages);
        Assert.True(percentages.Distinct().Count() > 3);
        Assert.Equal(1f, loading.loading_bar.fillAmount);
    }

    [Fact]
    public void buy_opens_the_store_over_the_fail_panel_and_its_back_button_returns_to_it()
    {
        InGameGUI gui = level();
        press(gui, "game_is_ended", false);
        press(gui, "buy_button_pressed");
        Assert.True(gui.store_panel.activeInHierarchy);
        Assert.False(gui.level_fail_panel.activeInHierarchy || gui.adv_obj.activeInHierarchy);
        // Sent straight to the store object, and no frames run, so the fail panel must be shown
        // again at once.
        gui.store_panel.SendMessage("back_pressed");
        Assert.False(gui.store_panel.activeInHierarchy);
        Assert.True(gui.level_fail_panel.activeInHierarchy);
    }

    /// <summary>
    /// Each row: button, PlayerPrefs key of its count, and the InGameGUI Text field that shows it.
    /// </summary>
    [Theory]
    [InlineData("air_strike_pressed", "air_strike_count", "air_strike_count")]
    [InlineData("medi_kit_pressed", "medic_pack_count", "medi_kit_count")]
    [InlineData("grenade_pressed", "grenade_count", "grenade_count")]
    public void an_item_with_one_left_is_spent(string button, string saved_count, string hud_count)
    {
        PlayerPrefs.SetInt(saved_count, 1);
        InGameGUI gui = level();
        // Damage 40 first leaves health at 60, so only the medic kit should lift it back to 100.
        press(gui, "health_changes", 40);
        press(gui, button);
        Assert.Equal(0, PlayerPrefs.GetInt(saved_count));
        // The HUD field is read by name, so the row's third value must match a public field of
        // InGameGUI.
        Assert.Equal("0", ((Text)typeof(InGameGUI).GetField(hud_count).GetValue(gui)).text);
        Assert.Equal(button == "medi_kit_pressed" ? "100" : "60", gui.health_value_count.text);
        Assert.False(gui.store_panel.activeInHierarchy);
    }

    /// <summary>
    /// With prefs just deleted every count is 0; each row gives the store tab that must open, 2, 1
    /// or 3.
    /// </summary>
    [Theory]
    [InlineData("air_strike_pressed", 2)]
    [InlineData("medi_kit_pressed", 1)]
    [InlineData("grenade_pressed", 3)]
    public void an_item_with_none_left_pauses_and_opens_its_store_tab(string button, int tab)
    {
        InGameGUI gui = level();
        press(gui, button);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(gui.cross_hair.activeInHierarchy || gui.objs_to_disable[0].activeInHierarchy);
        Assert.True(gui.store_panel.activeInHierarchy);
        GameObject[] tabs = gui.store_panel.GetComponent<store>().store_panels;
        // Exactly the row's tab is shown and every other tab is hidden.
        Assert.Equal(Enumerable.Range(0, tabs.Length).Select(i => i == tab), tabs.Select(t => t.activeInHierarchy));
    }

    [Fact]
    public void mission_success_pays_doubles_unlocks_and_ends_once()
    {
        // Ten soldiers, two humvees and one helicopter; the saved coins must be one of 100, 120 or
        // 140.
        GameManager.soldier_killed = 10;
        GameManager.humvee_destroyed = 2;
        GameManager.heli_destroyed = 1;
        InGameGUI gui = level();
        gui.gameObject.SendMessage("Mission_Success");
        int coins = PlayerPrefs.GetInt("total_coins");
        Assert.Contains(coins, new[] { 100, 120, 140 });
        Assert.Equal((coins.ToString(), "10"), (gui.game_end_total_coins.text, gui.game_end_enimies_killed_count.text));
        // The show_values object's first value object is shown as the success screen comes up.
        Assert.True(((show_values)Object.FindObjectOfType(typeof(show_values))).values[0].activeInHierarchy);
        Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
        Assert.True(gui.level_success_panel.activeInHierarchy);
        // Mode is still 0 after 0.9 s and has become 2 by 1.1 s.
        Host.run(0.9f);
        Assert.Equal(0, gui.Mode);
        Host.run(0.2f);
        Assert.Equal(2, gui.Mode);
        // A failure after the success must not change coins or unlocked levels, must leave
        // ads_counter at 1 and must not show the fail panel.
        press(gui, "game_is_ended", false);
        Assert.Equal((coins, 2, 1), (PlayerPrefs.GetInt("total_coins"), PlayerPrefs.GetInt("levels_unlocked"), InGameGUI.ads_counter));
        Assert.False(gui.level_fail_panel.activeInHierarchy);
        // Building the main menu replaces the level's objects; with levels_unlocked 2, slot 2 of
        // the list must be open.
        Assert.True(scene.main_menu().GetComponent<level_selection_locking>().unlocked_levels[2].activeInHierarchy);
    }

    /// <summary>
    /// Each row: level_no, saved levels_unlocked, coins, levels_unlocked and air strikes expected
    /// afterwards, and the release flag; e.g. level 9 with 9 unlocked gives 10 unlocked, 3 air
    /// strikes and release on.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 10, 3, 0, false)]
    [InlineData(2, 2, 20, 3, 0, false)]
    [InlineData(3, 3, 20, 4, 0, true)]
    [InlineData(9, 9, 20, 10, 3, true)]
    public void mission_success_rules(int level_no, int unlocked, int coins, int unlocked_after, int air_strikes, bool release)
    {
        GameManager.level_no = level_no;
        GameManager.heli_destroyed = 1;
        PlayerPrefs.SetInt("levels_unlocked", unlocked);
        InGameGUI gui = level();
        press(gui, "Mission_Success");
        Assert.Equal((coins, unlocked_after, air_strikes), (PlayerPrefs.GetInt("total_coins"), PlayerPrefs.GetInt("levels_unlocked"), PlayerPrefs.GetInt("air_strike_count")));
        // Both the saved dev_rel and the static read_date.dev_release must follow the row.
        Assert.Equal((release, release), (PlayerPrefs.GetInt("dev_rel") == 1, read_date.dev_release));
        // Only with release on does pausing afterwards print the custom banner request.
        Assert.Equal(release, press(gui, "paused_btn_pressed").Contains("show_fb_custom_banner"));
    }

    [Fact]
    public void mission_failure_freezes_and_shows_the_fail_panel_and_one_ad()
    {
        InGameGUI gui = level();
        string shown = press(gui, "game_is_ended", false);
        Assert.True(gui.level_fail_panel.activeInHierarchy);
        Assert.False(gui.level_success_panel.activeInHierarchy || gui.cross_hair.activeInHierarchy || gui.objs_to_disable[0].activeInHierarchy);
        Assert.Equal((0f, 2), (Time.timeScale, gui.Mode));
        Assert.Equal(1, InGameGUI.ads_counter);
        // Exactly one printed line may contain start_ad.
        Assert.Single(shown.Split('\n'), line => line.Contains("start_ad"));
        Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
    }

    /// <summary>
    /// Each row: damage, health text, fill and shield value; -50 damage leaves health at 100 and
    /// puts 50 into the shield, and 150 damage stops at 0.
    /// </summary>
    [Theory]
    [InlineData(40, "60", 0.6f, 0)]
    [InlineData(-50, "100", 1f, 50)]
    [InlineData(150, "0", 0f, 0)]
    public void health_hud_shows_health_and_splits_off_the_shield(int damage, string health, float fill, int shield)
    {
        InGameGUI gui = level();
        press(gui, "health_changes", damage);
        Assert.Equal(health, gui.health_value_count.text);
        // Compared to three decimal places, so 0.6 need not match exactly.
        Assert.Equal(fill, gui.health_img.fillAmount, 3);
        // shield_value is private, so it is read by reflection with NonPublic.
        Assert.Equal(shield, typeof(InGameGUI).GetField("shield_value", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gui));
    }

    [Fact]
    public void rate_panel_shows_on_even_levels_until_rate_us_is_pressed()
    {
        GameManager.level_no = 3;
        // PlayerPrefs and statics carry across the three level() calls in this test; only the
        // constructor resets them.
        InGameGUI gui = level();
        // Shown by hand so the check can be seen to hide it on odd level 3.
        gui.rate_us_panel.SetActive(true);
        gui.check_is_heyzap_avail();
        Assert.False(gui.rate_us_panel.activeInHierarchy);
        GameManager.level_no = 2;
        gui = level();
        gui.check_is_heyzap_avail();
        Assert.True(gui.rate_us_panel.activeInHierarchy);
        // The rate link is the one from links, printed by the stub's OpenURL.
        Assert.Contains("open url: " + links.rate_us_link, press(gui, "rate_us_pressed"));
        GameManager.level_no = 4;
        gui = level();
        // Level 4 is even, yet after rate_us_pressed the panel must stay hidden through the
        // success effect.
        press(gui, "Mission_Success");
        press(gui, "success_effect_completed");
        Assert.False(gui.rate_us_panel.activeInHierarchy);
    }

    [Fact]
    public void rate_check_opens_on_level_3_once()
    {
        GameManager.level_no = 2;
        InGameGUI gui = level();
        // Level 2 must not open the rate check; level 3 opens it, and after it is hidden a second
        // call must not open it again.
        gui.oprn_rate_check();
        Assert.False(gui.rate_us_check.activeInHierarchy);
        GameManager.level_no = 3;
        gui = level();
        gui.oprn_rate_check();
        Assert.True(gui.rate_us_check.activeInHierarchy);
        gui.rate_us_check.SetActive(false);
        gui.oprn_rate_check();
        Assert.False(gui.rate_us_check.activeInHierarchy);
    }

    [Fact]
    public void reward_video_doubles_the_level_coins_and_share_adds_100()
    {
        GameManager.heli_destroyed = 1;
        InGameGUI gui = level();
        press(gui, "Mission_Success");
        // Expected totals: 40 after the reward video, then 140 after sharing adds 100.
        press(gui, "reward_video_add_coins");
        Assert.Equal(40, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(("40", "40"), (gui.double_coins_text.text, gui.game_end_total_coins.text));
        Assert.True(gui.doubled_panel.activeInHierarchy);
        // The printed mailto URL has the form Share.share_game builds.
        Assert.Contains("open url: mailto:?body=" + links.rate_us_link, press(gui, "share_game"));
        Assert.Equal(140, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal("140", gui.game_end_total_coins.text);
        Assert.True(gui.share_added_coins.activeInHierarchy);
    }

    [Fact]
    public void more_games_opens_its_link()
    {
        Assert.Contains("open url: " + links.more_games_link1, press(level(), "open_more_games"));
    }

    [Fact]
    public void remove_ads_is_answered_unpaid_and_the_ads_stay()
    {
        InGameGUI gui = level();
        string shown = press(gui, "remove_ads");
        Assert.Contains("unpaid", shown);
        // Every SetInt prints saved:, so this asserts that the unpaid purchase saved nothing.
        Assert.DoesNotContain("saved:", shown);
        // The ads stay: pausing still starts an ad.
        Assert.Contains("ad: start_ad", press(gui, "paused_btn_pressed"));
    }

    [Fact]
    public void refresh_values_shows_the_saved_item_counts()
    {
        InGameGUI gui = level();
        // Saved after the level has started, so only refresh_values can bring the new count to the
        // HUD.
        PlayerPrefs.SetInt("grenade_count", 4);
        press(gui, "refresh_values");
        Assert.Equal("4", gui.grenade_count.text);
    }

    /// <summary>
    /// Each row: rocket_remaining, then the saved_missiles expected from a starting 5; 3 saves 3, 7
    /// keeps 5.
    /// </summary>
    [Theory]
    [InlineData(3, 3)]
    [InlineData(7, 5)]
    public void check_for_rockets_saves_the_smaller_count(int remaining, int saved)
    {
        PlayerPrefs.SetInt("saved_missiles", 5);
        InGameGUI gui = level();
        gui.rocket_remaining = remaining;
        press(gui, "check_for_rockets");
        Assert.Equal(saved, PlayerPrefs.GetInt("saved_missiles"));
    }

    [Fact]
    public void permit_to_fire_comes_after_0_3_s_of_game_time()
    {
        InGameGUI gui = level();
        // With timeScale 0 game time does not move, so a full second of frames must not end the
        // wait.
        Time.timeScale = 0f;
        gui.StartCoroutine(gui.permit_to_fire());
        Host.run(1f);
        Assert.False(gui.can_fire);
        Time.timeScale = 1f;
        // 0.25 s is 8 frames of game time, still short; 0.1 s more adds 4 frames, reaching 0.375
        // s, past 0.3.
        Host.run(0.25f);
        Assert.False(gui.can_fire);
        Host.run(0.1f);
        Assert.True(gui.can_fire);
    }

    [Fact]
    public void aim_button_is_shown_and_hidden()
    {
        InGameGUI gui = level();
        press(gui, "hide_aim_button");
        Assert.False(gui.zoom_btn.activeInHierarchy);
        press(gui, "show_aim_button");
        Assert.True(gui.zoom_btn.activeInHierarchy);
    }

    /// <summary>
    /// Each row: mission, saved levels_unlocked (0 leaves it unsaved), and five flags for slots 1
    /// to 5, 1 for open; mission 1 with 7 unlocked opens two slots.
    /// </summary>
    [Theory]
    [InlineData(0, 0, "10000")]
    [InlineData(0, 7, "11111")]
    [InlineData(1, 7, "11000")]
    [InlineData(2, 7, "00000")]
    public void level_list_opens_and_locks_levels_per_mission(int mission, int unlocked, string open)
    {
        if (unlocked > 0)
        {
            PlayerPrefs.SetInt("levels_unlocked", unlocked);
        }
        main_menu_1.mission_no = mission;
        level_selection_locking list = scene.main_menu().GetComponent<level_selection_locking>();
        // Slot 0 is skipped; each slot's locked object must show exactly when its unlocked object
        // is hidden.
        Assert.Equal(open, string.Concat(list.unlocked_levels.Skip(1).Select(level => level.activeInHierarchy ? '1' : '0')));
        Assert.Equal(open, string.Concat(list.locked_levels.Skip(1).Select(level => level.activeInHierarchy ? '0' : '1')));
    }

    /// <summary>
    /// Each row: mission, saved levels_unlocked, and the slot to focus; mission 1 with 7 unlocked
    /// focuses slot 2.
    /// </summary>
    [Theory]
    [InlineData(0, 3, 3)]
    [InlineData(1, 7, 2)]
    public void the_furthest_open_level_of_the_mission_gets_the_focus_and_its_animation(int mission, int unlocked, int focus)
    {
        PlayerPrefs.SetInt("levels_unlocked", unlocked);
        main_menu_1.mission_no = mission;
        level_selection_locking list = scene.main_menu().GetComponent<level_selection_locking>();
        Assert.Equal(Enumerable.Range(1, 5).Select(i => i == focus), list.unlocked_levels.Skip(1).Select(level => level.GetComponent<Animator>().GetBool("unlocked")));
        // Slots sit 300 apart, so focusing slot 3 puts the content at x = -900.
        Assert.Equal(-300f * focus, list.desired_scroll_rect.GetComponent<scroll_to_level>().content.transform.localPosition.x);
    }
}
