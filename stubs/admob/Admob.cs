// Stand-in for the AdMob plugin: loading makes an interstitial ready at once; showing prints it,
// raises opened then closed, and it is no longer ready.
using System;

namespace admob
{
    public class AdmobEvent
    {
        public static string onAdClosed = "onAdClosed";
        public static string onAdFailedToLoad = "onAdFailedToLoad";
        public static string onAdOpened = "onAdOpened";
    }

    public class Admob
    {
        public delegate void AdmobEventHandler(string eventName, string msg);
        public event AdmobEventHandler interstitialEventHandler;

        static Admob instance;
        bool ready;

        public static Admob Instance()
        {
            if (instance == null) instance = new Admob();
            return instance;
        }

        public void initAdmob(string bannerID, string fullID) { }
        public void setKeywords(string[] keywords) { }
        public void loadInterstitial() { ready = true; }
        public bool isInterstitialReady() { return ready; }

        public void showInterstitial()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("AdMob: interstitial shown");
            if (interstitialEventHandler != null)
            {
                interstitialEventHandler(AdmobEvent.onAdOpened, "");
                // Here closed follows opened at once, with no wait; the plugin itself raises
                // onAdClosed only when the player dismisses the shown ad.
                interstitialEventHandler(AdmobEvent.onAdClosed, "");
            }
        }
    }
}
