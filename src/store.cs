/*
 * A store panel with tabs: open_store_panel_no shows only the tab at that index, and back_pressed
 * hides the store and shows again the panel set_prev_panel hid, if any.
 */
using UnityEngine;

public class store : MonoBehaviour
{
    public GameObject[] store_panels;
    GameObject prev_panel;

    public void set_prev_panel(GameObject panel)
    {
        panel.SetActive(false);
        prev_panel = panel;
    }

    public void back_pressed()
    {
        gameObject.SetActive(false);
        if (prev_panel != null)
        {
            prev_panel.SetActive(true);
        }
    }

    public void open_store_panel_no(int panel_no)
    {
        for (int i = 0; i < store_panels.Length; i++)
        {
            store_panels[i].SetActive(i == panel_no);
        }
    }
}
