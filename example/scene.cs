// Plays the part of Unity's scene files: builds the level or the main menu, with blank placeholder art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Each object made here is tagged with its own name, and fill supplies any inspector field left
/// null with placeholder objects.
/// </summary>
public static class scene
{
    /// <summary>
    /// make hides any object whose name, with trailing underscores and digits trimmed, is listed
    /// here, so array elements like values_1 or locked_levels_3 start hidden too.
    /// </summary>
    static readonly string[] pop_ups = { "pause_panel", "level_success_panel", "store_panel", "level_fail_panel", "rate_us_panel",
        "rate_us_check", "share_us_panel", "share_added_coins", "doubled_panel", "adv_obj", "loading_obj", "values",
        "level_list", "unlocked_levels", "locked_levels" };

    // The level: returns the GUI object, which the buttons message.
    public static GameObject level()
    {
        // Clears every object, routine and pending load from before, so building again starts from
        // an empty scene.
        Host.open_scene("level");
        make("Player", typeof(player_damage_controller), typeof(ShootBehaviour));
        make("store_item_controller", typeof(store_item_controller));
        make_camera();
        make("ads_obj", typeof(ads_service));
        make("Share", typeof(Share));
        fill(make("show_values", typeof(show_values)).GetComponent<show_values>(), 2);
        GameObject gui = make("gui", typeof(InGameGUI), typeof(GameManager));
        InGameGUI gui_script = gui.GetComponent<InGameGUI>();
        // cross_hair, store_panel and loading_obj are set before fill(gui_script) because fill
        // skips non-null fields; otherwise they would get plain objects without their scripts.
        gui_script.cross_hair = make("cross_hair", typeof(UnityEngine.UI.Image));
        gui_script.store_panel = make("store_panel", typeof(store));
        fill(gui_script.store_panel.GetComponent<store>(), 4);
        gui_script.loading_obj = make("loading_obj", typeof(loading_text));
        fill(gui_script.loading_obj.GetComponent<loading_text>(), 2);
        fill(gui_script, 4);
        // fill gave this array four elements named after the field; slot 1 is replaced by the real
        // cross-hair object.
        gui_script.shooting_objs_to_set_in_player[1] = gui_script.cross_hair;
        return gui;
    }

    // The main menu's level list, shown: returns its object.
    public static GameObject main_menu()
    {
        Host.open_scene("main_menu");
        make_camera();
        GameObject list = make("level_list", typeof(level_selection_locking));
        level_selection_locking locking = list.GetComponent<level_selection_locking>();
        locking.desired_scroll_rect = make("desired_scroll_rect", typeof(scroll_to_level));
        fill(locking.desired_scroll_rect.GetComponent<scroll_to_level>(), 0);
        // levels_in_mission 5 gives six elements, unlocked_levels_0 to unlocked_levels_5.
        fill(locking, mission_sel_locking.levels_in_mission + 1);
        for (int i = 0; i < locking.unlocked_levels.Length; i++)
        {
            locking.unlocked_levels[i].AddComponent<Animator>();
            // Levels sit 300 apart, so scrolling to level 3 puts scroll_to_level's content at x =
            // -900.
            locking.unlocked_levels[i].transform.localPosition = new Vector3(i * 300, 0, 0);
        }
        // level_list is a pop-up and starts hidden; showing it runs Awake and OnEnable of its
        // components at once, before any frame.
        list.SetActive(true);
        return list;
    }

    static void make_camera()
    {
        // The name, and so the tag, MainCamera is how Camera.main finds it.
        GameObject camera = make("MainCamera", typeof(Camera), typeof(AudioSource), typeof(camera_sounds));
        fill(camera.GetComponent<camera_sounds>(), 0);
    }

    // An object of that name and tag, with those components; pop-ups start hidden.
    static GameObject make(string name, params Type[] components)
    {
        GameObject obj = new GameObject(name) { tag = name };
        foreach (Type component in components)
        {
            obj.AddComponent(component);
        }
        // Non-pop-ups are already active, so this call does nothing for them and their Awake waits
        // for the first Host.frame.
        obj.SetActive(!pop_ups.Contains(name.TrimEnd("_0123456789".ToCharArray())));
        return obj;
    }

    // Gives each inspector field still empty a new object, art or array of `size` of them, named after it.
    static void fill(Component script, int size)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only null fields are filled, so values set earlier or by field initializers stay;
            // value-type fields are never null.
            if (field.GetValue(script) == null)
            {
                field.SetValue(script, value(field.FieldType, field.Name, size));
            }
        }
    }

    static object value(Type type, string name, int size)
    {
        if (type.IsArray)
        {
            Array array = Array.CreateInstance(type.GetElementType(), size);
            for (int i = 0; i < size; i++)
            {
                // Elements are named field_i and built with size 0, so an array nested in an array
                // would come out empty.
                array.SetValue(value(type.GetElementType(), name + "_" + i, 0), i);
            }
            return array;
        }
        if (type == typeof(GameObject))
        {
            return make(name);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return make(name, type).GetComponent<Component>();
        }
        // Types that are neither GameObject, Component nor engine Object, such as string, stay
        // null.
        if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            return null;
        }
        UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type);
        art.name = name;
        return art;
    }
}
