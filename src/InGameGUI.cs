/*
 * Three MonoBehaviours make up the in-level screen flow. InGameGUI runs the HUD and its pause,
 * store, success and fail panels. It freezes and unfreezes play through Time.timeScale, records
 * the phase in Mode and keeps coins, unlocked levels and item counts in PlayerPrefs. Its buttons
 * send start_loading or start_loading_loaded to loading_obj, which loading_text handles by loading
 * the scene asynchronously behind a progress bar. level_selection_locking reads the
 * levels_unlocked key that calculate_scores writes and uses it to show locked and unlocked level
 * slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// Mode is 0 during play, 1 while paused and 2 after the game ends. Pausing and the store fallbacks
/// set Time.timeScale to 0, and every button that leaves the screen sets it back to 1.
/// </summary>
public class InGameGUI : MonoBehaviour {

	public GameObject native_panel;
	public Sprite[] cross_hair_sprites;
	public GameObject cross_hair;
	float native_width = 1280f;
	float native_height = 800f;
	
	int objectiveIndex = 0;
	public GameObject[] objs_to_disable;

	/// <summary>
	/// Static, so the count carries across scene reloads. show_ads increments it once per ad
	/// request.
	/// </summary>
	public static int ads_counter;
    /// <summary>
    /// Guards game_is_ended so that scoring, coin saving and the end panels happen only once per
    /// level, however often the end is reported.
    /// </summary>
    private bool is_game_ended = false;

    // Use this for initialization

    void Awake()
    {
        Mode = 0;
        player_health = 100;
        // player_health is an int here, so this is integer division: 100 / 100 gives 1, a full
        // bar, before health_changes refines it in Start.
        health_img.fillAmount = player_health / 100;

        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Screen.orientation = ScreenOrientation.Landscape;
        // Whatever get_ist_weapon_no returns is used directly as an index, so it must fall inside
        // cross_hair_sprites.
        cross_hair.GetComponent<Image>().sprite = cross_hair_sprites[game_data.Instance.get_ist_weapon_no()];
    }

    void Start()
    {
        store_script = gameObject.GetComponent<store>();
        level_no = GameManager.level_no;
        total_level_rockets = enemy_spawner.max_rockets;
        store_controller = GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
        last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
        manager_script = gameObject.GetComponent<GameManager>();
        can_fire = false;
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
            
        }
        red_cross_hair = false;
        if (!PlayerPrefs.HasKey("video_watched"))
        {
            PlayerPrefs.SetInt("video_watched", 0);
        }
        // This lookup has no null check, so Start needs an object tagged Player in the scene.
        player_damage_script = GameObject.FindGameObjectWithTag("Player").GetComponent<player_damage_controller>();

        // health_changes(0) fills the health text and bar from the player's full total_health
        // before any damage.
        update_soldier_killed();
        health_changes(0);
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // Only entries 1 to 3 are passed, so shooting_objs_to_set_in_player needs at least
            // four elements; entry 0 is not read here.
            player.GetComponent<ShootBehaviour>().set_objs(shooting_objs_to_set_in_player[1],
                                                            shooting_objs_to_set_in_player[2],
                                                            shooting_objs_to_set_in_player[3]);
        }

        if (GameManager.level_no == 1) // first level
        {
            
        }
    }

    public int GetObjectiveStatus() { return objectiveIndex; }

    public void HighlightNextObjective()
    {

    }

    public void show_complete_objective_screen(string _text)
    {
    }

    public void disable_para_objs()
    {
        // Every entry must be assigned. Pause, the store fallbacks and calculate_scores hide these
        // HUD objects, and resume_pressed shows them again.
        foreach (GameObject obj in objs_to_disable)
        {
            obj.SetActive(false);
        }
    }
    public void enable_para_objs()
    {
        foreach (GameObject obj in objs_to_disable)
        {
            obj.SetActive(true);
        }
    }

	public void update_rocket_value(int rocket)
	{
        if (rocket > 0)
        {
        }
	}

    public void show_aim_button()
    {
        zoom_btn.SetActive(true);
    }

    public void hide_aim_button()
    {
        zoom_btn.SetActive(false);
    }
    public void rocket_finished()
    {
    }
    public void update_time_gui()
    {
    }

    public void update_fill_amount(float amount)
    {
    }

    public void activate_obj()
    {
    }

    public void disable_obj()
    {
    }
    
    void Update()
    {
	}
   

    public void ExplosivesCount()
    {
    }

    public void ShowControls()
    {
    }

    public void HideControls()
    {
    }

    public void StartFade()
    {
    }

    public void StartFadeAtEnd()
    {
    }

    public void Objective_Completed()
    {
    }

    public void ShowObjectiveStatus(string Status)
    {
    }
    public static int rate_us_iterator = 1;
    /// <summary>
    /// Hides the crosshair and HUD, freezes game time and sets Mode to 1, then requests an ad.
    /// resume_pressed undoes each of these steps.
    /// </summary>
    public void paused_btn_pressed()
    {
        Show_Banner();
        disable_para_objs();
        GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff"); 
        pause_panel.SetActive(true);
        adv_obj.SetActive(true);
        Time.timeScale = 0.0f;
        Mode = 1;
        if (adv_obj != null)
        {
            adv_obj.SetActive(true);
        }
        show_ads();
    }

    public void resume_pressed() 
    {
        Hide_Banner();
        GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOn");
        enable_para_objs();
        Time.timeScale = 1f;
        Mode = 0;
        if (adv_obj != null)
        {
            adv_obj.SetActive(false);
        }
        pause_panel.SetActive(false);
    }


    /// <summary>
    /// timeScale is global and outlives scene loads, so it is reset before the current scene is
    /// reloaded through loading_obj.
    /// </summary>
    public void restart_btn_pressed()
    {
        Show_Banner();
        Time.timeScale = 1.0f;
        game_data.is_game_end = false;
        if (level_success_panel.activeInHierarchy)
        {
            level_success_panel.SetActive(false);
        }
        if (level_fail_panel.activeInHierarchy)
        {
            level_fail_panel.SetActive(false);
        }
        loading_obj.SetActive(true);
        loading_obj.SendMessage("start_loading_loaded");

        Camera.main.SendMessage("play_click_sound");
    }

    public void home_btn_pressed()
    {
        Show_Banner();
        Time.timeScale = 1f;
        if (level_success_panel.activeInHierarchy)
        {
            level_success_panel.SetActive(false);
        }
        if (level_fail_panel.activeInHierarchy)
        {
            level_fail_panel.SetActive(false);
        }

        loading_obj.SetActive(true);       
        game_data.is_game_end = false;
        // Sends the loader the scene name main_menu; restart_btn_pressed instead uses
        // start_loading_loaded, which reloads the active scene.
        loading_obj.SendMessage("start_loading", "main_menu");
        Camera.main.SendMessage("play_click_sound");
    }
    
    public void rate_us_pressed()
    {
        Application.OpenURL(links.rate_us_link);
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Camera.main.SendMessage("play_click_sound");
    }

    public void next_button_pressed()
	{
		Time.timeScale = 1.0f;
		// The incremented number is written to the static GameManager.level_no so that the next
		// scene reads it; the screen itself returns to main_menu with character selection
		// requested.
		level_no = level_no + 1;
		GameManager.level_no = level_no;
        game_data.is_game_end = false;
        if (level_success_panel.activeInHierarchy)
        {
            level_success_panel.SetActive(false);
        }
		loading_obj.SetActive (true);
        GameManager1.make_character_selection = true;
        loading_obj.SendMessage ("start_loading", "main_menu");       

    }

	public void buy_button_pressed(){
		adv_obj.SetActive(false);
        store_panel.SetActive(true);
        // The store receives the fail panel as its previous panel, presumably to return there when
        // closed.
        store_panel.SendMessage("set_prev_panel",level_fail_panel);
        Camera.main.SendMessage ("play_click_sound");
	}

	public void upgrade_button_pressed()
	{
        Camera.main.SendMessage("play_click_sound");
        Time.timeScale = 1.0f;
        game_data.is_game_end = false;

        loading_obj.SetActive(true);
        GameManager1.make_character_selection = true;
        loading_obj.SendMessage("start_loading", "main_menu");
	}

    public void air_strike_pressed()
    {
        // The count is read fresh from PlayerPrefs on each press, not from the cached field. If
        // none are left, the game pauses and store tab 2 opens. The medkit and grenade handlers
        // follow the same pattern with tabs 1 and 3.
        total_air_strikes = PlayerPrefs.GetInt("air_strike_count");
        if (total_air_strikes > 0)
        {
            store_controller.bombard_enemies();
            // At tutorial step 6, using an air strike also advances the tutorial to its mini map.
            if(PlayerPrefs.GetInt("tut") == 6)
            {
                GameObject.FindGameObjectWithTag("tutorial").SendMessage("mini_map");
            }
        }
        else
        {
            Show_Banner();
            GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
            disable_para_objs();
            Time.timeScale = 0f;
            store_panel.SetActive(true);
            store_panel.SendMessage("open_store_panel_no",2);
        }
    }

    public void medi_kit_pressed()
    {
        total_medic_packs = PlayerPrefs.GetInt("medic_pack_count");
        if (total_medic_packs > 0)
        {
            store_controller.use_medic_kit();
        }
        else
        {
            Show_Banner();
            GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
            disable_para_objs();
            Time.timeScale = 0f;
            store_panel.SetActive(true);
            store_panel.SendMessage("open_store_panel_no",1);
        }
    }

    public void grenade_pressed()
    {
        total_grenade_packs = PlayerPrefs.GetInt("grenade_count");
        if (total_grenade_packs > 0)
        {
            store_controller.consume_grenade();
        }
        else
        {
            Show_Banner();
            GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
            disable_para_objs();
            Time.timeScale = 0f;
            store_panel.SetActive(true);
            store_panel.SendMessage("open_store_panel_no", 3);
        }
    }

    public void Mission_Success()
    {
        // The message goes to the components on this same GameObject.
        SendMessage("player_won");
    }
    public void game_is_ended(bool status)
    {
        game_data.is_game_end = true;
        if (!is_game_ended)
        {
            is_game_ended = true;
            game_status = status;
            // calculate_scores runs before the timing check. On the fail path it sets timeScale to
            // 0, so Mode becomes 2 at once; on success time still runs and Mode changes one second
            // later.
            calculate_scores();
            // Invoke runs on game time, which a frozen game (the fail path) never advances.
            if (Time.timeScale > 0f)
            {
                Invoke("make_game_end_mode",1.0f);
            }
            else
            {
                make_game_end_mode();
            }
            if (adv_obj != null)
            {
                adv_obj.SetActive(true);
            }
        }
    }
    public void make_game_end_mode()
    {
        Mode = 2;

    }
    public void update_soldier_killed()
    {
    }
	bool game_status;
	int soldier_killed;
	int humvee_destroyed;
	int heli_destroyed;
	int total_coins;
	
	/// <summary>
	/// Clamped to 0–100 by health_changes; any amount above 100 is moved into shield_value.
	/// </summary>
	int player_health;
	int shield_value;
	int level_no;
	int failure_rand;
	int total_air_strikes;
	int total_shields;
	int total_medic_packs;
	int total_rocket_pack;
	int total_grenade_packs;
    public Text health_value_count;
    public Text enemies_killed_count;
    public Text armour_value_count;
    public GameObject loading_obj;
    public GameObject zoom_btn;
    public GameObject swap_panel;
	 public GameObject pause_panel;
   public GameObject level_success_panel;
   public GameObject store_panel;
  public GameObject level_fail_panel;
    public GameObject rate_us_panel;
   public GameObject rate_us_check;
   public GameObject armour_label;
	public GameObject share_us_panel;
	public GameObject share_added_coins;
	public GameObject doubled_panel;
	public GameObject relaod_text;
    public GameObject[] shooting_objs_to_set_in_player;

	public Text air_strike_count;
	public Text medi_kit_count;
	public Text grenade_count;
	public Text double_coins_text;
   store_item_controller store_controller;
   public Text game_end_total_coins;
   public Text game_end_enimies_killed_count;

	public Image health_img;
	store store_script;
	int last_saved_missile_count;
	int store_random_help_index;
	string[] failure_string = new string[] {"Losing health too soon?\nGet a med kit and last longer!",
	"Out of major firepower?\nVisit the armory to get blasting\n at it again!", 
	"Protect yourself from bullets\n with this Kevlar coated armor","Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"};

	GameManager manager_script;
	GameObject ads_obj;

    [HideInInspector]
    public int Mode;
    float temp = .5f;
    [HideInInspector]
    public int rocket_remaining;
    public int total_level_rockets;
    [HideInInspector]
    public bool should_show_crosshair;
    [HideInInspector]
    public bool red_cross_hair;
    [HideInInspector]
    public bool can_fire = false;
    bool loading;
    public GameObject adv_obj;

    bool should_show_rate_us = false;
    bool fill_amount;
    public GameObject rocket_launcher_obj;
    GameObject player;
    int swap_id = 0;
    bool rate_once = false;
    float time_Remaining;

    //------------------rate_us_check-------------------
    public void oprn_rate_check()
    {
        // Opens the rate check at most once per instance, and only on level 3.
        if (!rate_once && level_no == 3)
        {
            rate_us_check.SetActive(true);
            rate_once = true;
        }
    }
    public void rate_us_check_pref_yes()
    {
    }
    public void rate_us_check_pref_no()
    {
    }
    public void check_is_heyzap_avail()
    {
        // Shows the rate panel on even levels until the player has pressed rate us. For example,
        // level 4 with no rate_us_pressed key shows it, while level 5 bumps rate_us_iterator and
        // hides both the rate and share panels.
        if (GameManager.level_no % 2 == 0 && PlayerPrefs.GetInt("rate_us_pressed", 0) == 0)
        {
            should_show_rate_us = true;
            rate_us_panel.SetActive(true);
        }
		else
		{
			rate_us_iterator++;
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(false);
		}
	}

	/// <summary>
	/// Adds this round's coins to the saved balance again (calculate_scores already added them on
	/// success), then doubles the shown amount. With 30 coins earned, the balance grows by another
	/// 30 and the panel shows 60.
	/// </summary>
	public void reward_video_add_coins(){

        int old_coins = PlayerPrefs.GetInt("total_coins");
        old_coins = old_coins + total_coins;
		PlayerPrefs.SetInt("total_coins",old_coins);
		doubled_panel.SetActive(true);
        total_coins = total_coins + total_coins;
        double_coins_text.text = total_coins.ToString();
        game_end_total_coins.text = total_coins.ToString();
	}

    //------------------share functionality-------------------
    public void share_add_coins()
    {
        // Grants 100 coins both to the saved balance and to the amount shown on the end screen.
        int old_coins = PlayerPrefs.GetInt("total_coins");
        old_coins = old_coins + 100;
        PlayerPrefs.SetInt("total_coins",old_coins);
        total_coins = total_coins + 100;
        game_end_total_coins.text = total_coins.ToString();
    }

    public void share_game()
    {
        PlayerPrefs.SetInt("share_us_propmt", 1);
        // Needs a Share component somewhere in the scene. share_game then sets the prompt flag,
        // shares, awards 100 coins and swaps in the confirmation panel.
        Share share = (Share)FindObjectOfType(typeof(Share));
        share.share_game();
        share_add_coins();
        share_us_panel.SetActive(false);
        share_added_coins.SetActive(true);
    }

    public void simple_share()
    {
        Share share = (Share)FindObjectOfType(typeof(Share));
        share.share_game();
    }

    public void share_close_btn()
    {
        share_us_panel.SetActive(false);
    }

    public void ok_pressed_doubled()
	{
		doubled_panel.SetActive(false);
	}

    public void ok_pressed_share_added_coins()
    {
        share_us_panel.SetActive(false);
        share_added_coins.SetActive(false);
    }

	public void open_more_games(){
		Application.OpenURL(links.more_games_link1);
	}

	public void remove_ads(){
        // Looks the ads object up again in case Start found none, then asks it to start the
        // remove-ads purchase.
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
	}

	public void open_fb_link(){		
	}

    public void success_effect_completed()
    {
        check_is_heyzap_avail();
    }

    public void open_privacy_link(){
	}
	public void start_play()
	{
		// Time is unfrozen before the current level is reloaded through the legacy
		// Application.LoadLevel call.
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel);
	}
    public void refresh_values()
    {
        // Recalculates the store values, then compares the saved missile count with the count
        // captured in Start.
        store_controller.calculate_variable_values();
        int current_rocket_no = PlayerPrefs.GetInt("saved_missiles", 0);
        if (current_rocket_no > last_saved_missile_count && rocket_launcher_obj != null)
        {
            int temp = current_rocket_no - last_saved_missile_count;
        }
        else if (rocket_launcher_obj != null)
        {
        }
    }
	//-------permit to fire-----------------------------
	public IEnumerator permit_to_fire()
	{
       yield return new WaitForSeconds(.3f);
       can_fire = true;
	}
	public void fb_pressed(){
	}

    /// <summary>
    /// Runs once from game_is_ended. It shows the show_values objects, hides the HUD, computes the
    /// round's coins and then opens the success or fail panel, ending with an ad request in both
    /// cases.
    /// </summary>
    public void calculate_scores()
    {
        Show_Banner();
        show_values[] created_objs = (show_values[])FindObjectsOfType(typeof(show_values));
        foreach (show_values obj in created_objs)
        {
            obj.show();
        }

            GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
            disable_para_objs();
            soldier_killed = GameManager.soldier_killed;
            humvee_destroyed = GameManager.humvee_destroyed;
            heli_destroyed = GameManager.heli_destroyed;
		// With int arguments the upper bound is excluded, so the multiplier is 3, 4 or 5.
		int rand_multi = UnityEngine.Random.Range(3, 6);
        game_end_enimies_killed_count.text = soldier_killed.ToString();
        // Example: 10 soldiers, 2 humvees and 1 heli with a multiplier of 4 give 40 + 10 + 10 = 60
        // coins.
        total_coins = soldier_killed * rand_multi + humvee_destroyed * 5 + heli_destroyed * 10;
        
        if 
		(game_status)
        {
            int levels_unlocked = PlayerPrefs.GetInt("levels_unlocked", 1);
            // Beating the highest unlocked level doubles the coins (60 becomes 120) and unlocks
            // one more level. When levels_unlocked was 9 before the increment, 3 air strikes are
            // also granted.
            if (level_no >= levels_unlocked)
            {
                total_coins = total_coins * 2;
				if(levels_unlocked == 9){
				int temp_air_strikes = PlayerPrefs.GetInt("air_strike_count");
				temp_air_strikes += 3;
				PlayerPrefs.SetInt("air_strike_count",temp_air_strikes);
				}
				levels_unlocked = levels_unlocked + 1;
                PlayerPrefs.SetInt("levels_unlocked", levels_unlocked);
            }
			// Once more than three levels are unlocked, dev_release is set and saved as dev_rel,
			// which lets Show_Banner request the custom banner.
			if( levels_unlocked > 3 && !read_date.dev_release)
			{
				read_date.dev_release = true;
				PlayerPrefs.SetInt("dev_rel",1);
			}
            int old_coins = PlayerPrefs.GetInt("total_coins");
			old_coins = old_coins + total_coins;
            PlayerPrefs.SetInt("total_coins",old_coins);
                Camera.main.SendMessage("play_mission_accomplish_sound", SendMessageOptions.DontRequireReceiver);

            if (GameObject.FindGameObjectWithTag("ingame_music") != null)
            {
                GameObject.FindGameObjectWithTag("ingame_music").SendMessage("change_music", 2);
            }
            pause_panel.SetActive (false);
            level_success_panel.SetActive (true);
            game_end_total_coins.text = total_coins.ToString();

        } 
        else 
        {
            // A failed run freezes time and saves no coins; only the success branch adds to
            // total_coins.
            Time.timeScale = 0.0f;
            pause_panel.SetActive (false);
            level_fail_panel.SetActive (true);
                
        }
        show_ads();
    }
    player_damage_controller player_damage_script;
    /// <summary>
    /// overall_damage is the damage taken so far, subtracted from the player's total_health. The
    /// bar is set before the text is clamped, with Clamp01 keeping it in 0–1. For example, a
    /// total_health of 150 with 20 damage gives 130: the shield becomes 30 and the text shows 100.
    /// </summary>
    public void health_changes(int overall_damage)
    {
        if (!player_damage_script)
        {
            player_damage_script = GameObject.FindGameObjectWithTag("Player").GetComponent<player_damage_controller>();
        }
        player_health = (int)player_damage_script.total_health - overall_damage;
        health_img.fillAmount = Mathf.Clamp01(player_health / player_damage_script.total_health);
        shield_value = 0;
        if (player_health > 100)
        {
            shield_value = player_health - 100;
            player_health = 100;
        }
        if (player_health < 0)
        {
            player_health = 0;
        }
        health_value_count.text = player_health.ToString();
    }
    //-------checking for rocket count------
    public void check_for_rockets()
    {
        int current_rocket_no = PlayerPrefs.GetInt("saved_missiles", 0);
        print(current_rocket_no);
        if (rocket_remaining > current_rocket_no)
        {
            PlayerPrefs.SetInt("saved_missiles", current_rocket_no);
        }
        else
        {
            PlayerPrefs.SetInt("saved_missiles", rocket_remaining);
        }
    }
    /// <summary>
    /// All five counts are cached, but only the air strike, medkit and grenade labels are updated.
    /// </summary>
    public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value, int rocket,int grenade)
    {
        total_air_strikes = air_strike_value;
        total_medic_packs = medic_pack_value;
        total_shields = shield_count_value;
        
        total_grenade_packs = grenade;
        total_rocket_pack = rocket;
        air_strike_count.text = total_air_strikes.ToString();
        medi_kit_count.text = total_medic_packs.ToString();
        grenade_count.text = total_grenade_packs.ToString();
    }

    public void show_ads()
    {
        // No ad is requested, and ads_counter does not change, when no object tagged ads_obj was
        // found.
        if (ads_obj != null)
        {
            ads_counter++;
            ads_obj.SendMessage("start_ad");
        }
    }

    /// <summary>
    /// Hides the native panel and, only when dev_release is set, asks the ads object for the custom
    /// banner. Hide_Banner reverses both steps and disposes of the banner whether or not
    /// dev_release is set.
    /// </summary>
    private void Show_Banner()
    {
        if (native_panel != null)
        {
            native_panel.SetActive(false);
        }
        if (ads_obj != null && read_date.dev_release)
        {
            ads_obj.SendMessage("show_fb_custom_banner");
        }

    }

    private void Hide_Banner()
    {
        if (native_panel != null)
        {
            native_panel.SetActive(true);
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("dispose_custom_banner");
        }
    }

    public void on_the_warning_text()
    {

    }

    public void UpdateLevelTimer(float totalSeconds)
    {

    }

}

 /// <summary>
 /// Shows the level slots of the selected mission from the saved unlock count each time the screen
 /// is enabled.
 /// </summary>
 public class level_selection_locking : MonoBehaviour {
    public GameObject desired_scroll_rect;
    int levels_unlocked = 1;
    int mission_selected;
   
    public GameObject[] unlocked_levels;
    public GameObject[] locked_levels;
    void OnEnable()
    {
        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked", 1);
        mission_selected = main_menu_1.mission_no;
        int levels_unlock_in_current_mission=0;
        // If levels_in_mission were 5 and 7 levels were unlocked, mission 1 gives 7 / 5 = 1, a
        // match, so 7 % 5 = 2 slots unlock. Mission 2 is above 1, so none unlock; mission 0 takes
        // the last branch, and 7 covers all 5 slots.
        if(levels_unlocked/ mission_sel_locking.levels_in_mission == mission_selected)
        {
            levels_unlock_in_current_mission = levels_unlocked % mission_sel_locking.levels_in_mission;
        }
        else if(levels_unlocked / mission_sel_locking.levels_in_mission < mission_selected)
        {
            levels_unlock_in_current_mission = 0;
        }
        else
        {
            levels_unlock_in_current_mission = levels_unlocked;
        }


        // Slots are indexed from 1 to levels_in_mission, so both arrays need levels_in_mission + 1
        // elements; index 0 is never touched. Each slot shows exactly one of its unlocked or
        // locked objects.
        for (int i = 1; i <= mission_sel_locking.levels_in_mission; i++)
        {
            if (i <= levels_unlock_in_current_mission)
            {
               unlocked_levels[i].SetActive(true);
               // The level numbered levels_unlocked, counted inside this mission, gets the scroll
               // focus and the "unlocked" animation.
               if(levels_unlocked - mission_selected * mission_sel_locking.levels_in_mission == i)
               {
                    desired_scroll_rect.SendMessage("unlocked_level_is", unlocked_levels[i]);
                    unlocked_levels[i].GetComponent<Animator>().SetBool("unlocked", true);
               }
            }
            else
            {
                unlocked_levels[i].SetActive(false);
            } 
            if(i > levels_unlock_in_current_mission)
            {
                locked_levels[i].SetActive(true);
            }
            else
            {
                locked_levels[i].SetActive(false);
            }
            
        }
        Camera.main.SendMessage("Click");
    }
     
}
 /// <summary>
 /// Runs the loading screen. Update animates the label every 8 frames, and AsynchronousLoad drives
 /// the bar, the bullet marker and the percentage text until the scene is activated.
 /// </summary>
 public class loading_text : MonoBehaviour
{
    public Text loading_string;
    public GameObject[] objs;
    public Text percentage_loaded;
    public Image loading_bar;
    public Image loading_bar_bg;
    public GameObject bullet;
    void Start()
    {
        // Integer arithmetic puts the bullet at minus half the screen width, so a width of 1280
        // gives 640 − 1280 = −640, the left end of the bar.
        bullet.transform.localPosition = new Vector3( Screen.width / 2 - Screen.width, 0, 0);
    }
    void OnEnable()
    {
        // Reset on each enable so that a new load can run its loop again.
        loaded = false;
        if (objs.Length > 0)
        {
            foreach (GameObject obj in objs)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }
        }
      

    }

    //------------loading function-------
    int changer = 0;

    int looper = 0;
    int counter = 0;
    // Update is called once per frame

    void Update()
    {
        // Every eighth frame changer advances and assign_string refreshes the label.
        looper++;
        if (looper >= 8)
        {
            looper = 0;
            changer++;
            assign_string();
        }

    }
    #region Loading
    public void start_loading(string scene_name)
    {
        StartCoroutine(AsynchronousLoad(scene_name));

    }
    public void start_loading_loaded()
    {
        string active_scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        StartCoroutine(AsynchronousLoad(active_scene));

    }
    bool loaded = false;
    IEnumerator AsynchronousLoad(string scene)
    {
        // Waiting one frame lets the loading screen appear before the load begins.
        yield return null;

        // Begin to load the Scene you specify
        AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
        // With activation held back, Unity stops reporting progress at 0.9 until
        // allowSceneActivation is set to true.
        ao.allowSceneActivation = false;
        while (!ao.isDone && !loaded)
        {
            // The percentage rescales the 0–0.9 range to 0–100, so a progress of 0.45 shows 50%,
            // while the bar fills with the raw value.
            float progress = Mathf.Clamp01(ao.progress / .9f);
            loading_bar.fillAmount = ao.progress;
            // The bullet moves linearly across the screen: with a width of 1280, a progress of 0.9
            // puts it at 1152 − 640 = 512.
            bullet.transform.localPosition = new Vector3((Screen.width) * ao.progress - Screen.width / 2, 0, 0);
            int percentage = (int)(progress * 100);

            // At the 0.9 ceiling, the screen holds 99% for 15 frames, then fills the bar, moves
            // the bullet to the right edge and lets the scene activate.
            if (ao.progress == 0.9f)
            {
                if (counter >= 15)
                {
                    loaded = true;
                    loading_bar.fillAmount = 1f;
                    bullet.transform.localPosition = new Vector3(Screen.width / 2, 0, 0);
                    ao.allowSceneActivation = true;
                }
                else
                {
                    loading_bar.fillAmount = 0.98f;
                    counter++;
                    percentage_loaded.text = "99%";
                }
            
            }
            else
            {
                percentage_loaded.text = percentage.ToString() + "%";
            }
           
            yield return null;
        }
    }
    bool next_pressed = false;
    public void onlick_next_pressed()
    {
        // next_pressed can only be set after the load has finished.
        if (loaded)
        {
            next_pressed = true;
        }
    }
    
    #endregion

    public void assign_string()
    {
        if (!loaded)
        {
            // While loading, changer cycles through three cases; once loaded, the label is left as
            // it is.
            if (changer % 3 == 0)
            {
                loading_string.text = "LOADING";
            }
            else if (changer % 3 == 1)
            {
                loading_string.text = "LOADING";
            }
            else
            {
                loading_string.text = "LOADING";
            }
        } else
        {
        }
    }
    
}
