// Stand-in for the ad and billing services, which can't be had here: as the component of the object
// tagged "ads_obj" it prints each ad request, shows no ad, and answers every purchase unpaid.
namespace UnityEngine.Advertisements
{
    public class ads_service : MonoBehaviour
    {
        public void start_ad()
        {
            print("ad: start_ad");
        }

        public void show_fb_custom_banner()
        {
            print("ad: show_fb_custom_banner");
        }

        public void dispose_custom_banner()
        {
            print("ad: dispose_custom_banner");
        }

        public void buy_remove_ads()
        {
            print("purchase remove_ads: unpaid, not completed; the ads stay");
        }
    }
}
