/*
 * share_game opens a mailto URL whose body is the rate-us link.
 */
using UnityEngine;

public class Share : MonoBehaviour
{
    public void share_game()
    {
        Application.OpenURL("mailto:?body=" + links.rate_us_link);
    }
}
