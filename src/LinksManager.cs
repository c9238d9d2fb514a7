/*
 * Static methods that open external pages using the stored instance's URL fields. Each one except
 * RateIt logs a Link event with the current level, and Facebook also reports an achievement. Awake
 * must run before any call, since every method reads instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinksManager : MonoBehaviour {
    static LinksManager instance;
    public string idGame_iOS = string.Empty;
    public string idGame_android = string.Empty;
    /// <summary>
    /// HideInInspector only hides the field in the Inspector. A public field is still serialized,
    /// so a value already saved in the scene overrides the initializer.
    /// </summary>
    [HideInInspector]
    public string urlFacebook = "https://facebook.com/examplestudio";
    [HideInInspector]
    public string urlTwitter = "https://twitter.com/example_studio";
    [HideInInspector]
    public string android_urlMoreGames = "market://search?q=pub:Example%20Studio";
    [HideInInspector]
    public string iOS_urlMoreGames = "itms-apps://geo.itunes.apple.com/developer/idYOUR_DEVELOPER_ID";
    [HideInInspector]
    public string urlSite = "http://examplestudio.example";

    void Awake () {
        instance = this;
    }

    public static void Facebook () {
        Application.OpenURL(instance.urlFacebook);
        AnalyticsSystem.Send("Link Facebook", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
        SocialManager.instance.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_SOCIAL");
    }

    public static void Twitter () {
        Application.OpenURL(instance.urlTwitter);
        AnalyticsSystem.Send("Link Twitter", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
    }

    public static void MoreGames () {
        Application.OpenURL(instance.android_urlMoreGames);
        AnalyticsSystem.Send("Link More Games", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
    }

    public static void Site () {
        Application.OpenURL(instance.urlSite);
        AnalyticsSystem.Send("Link Site", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
    }

    public static void RateIt () {
        Application.OpenURL("market://details?id=" + instance.idGame_android);
    }
}
