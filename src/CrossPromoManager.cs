/*
 * Drives the cross-promotion panel. Init runs Load, which fetches the JSON config and reads the
 * Android entry under ID. Only when that entry is active and enough days have passed since the
 * first recorded load does Load fetch the image into plate and keep the store link for BT_Click.
 * Show, BT_Click and BT_Close each send an analytics event tagged with the current level. Show and
 * BT_Close set the Animator's state parameter to 1 and 2, and a_Hide deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System;

/// <summary>
/// Loads a remote config and an image for the cross-promotion panel. loaded reaches 2 when both
/// downloads succeed, or is set to 3 when one fails or the promo is inactive or still inside its
/// skip period.
/// </summary>
public class CrossPromoManager : MonoBehaviour {
    public static CrossPromoManager instance;

    public string ID = "snoring";
    public string urlConfig = "https://examplestudio.example/promo/CROSS_PROMO.json";
    
    private string urlTexture;
    private string urlLink;
    public Image plate;
    public GameObject ios;
    public GameObject android;
    private string linkToCrossPromo;
    [HideInInspector]
    public Animator ani;

    [HideInInspector]
    public int loaded;
    JsonData itemData;
    private int skipDays;

    public void Awake () {
        instance = this;
        ani = gameObject.GetComponent<Animator>();
        ios.SetActive(false);
        android.SetActive(false);
        android.SetActive(true);
    }

    public void Show () {
        StartCoroutine(c_Show());
    }

    IEnumerator c_Show () {
        // The real-time wait still ends while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.1f);
        ani.SetInteger("state", 1);
        AnalyticsSystem.Send("Cross Promo Show", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
    }
    public void ManualUpdate () {
    }

    public void a_Hide () {
        gameObject.SetActive(false);
    }

    public void BT_Click () {
        Application.OpenURL(linkToCrossPromo);
        AnalyticsSystem.Send("Cross Promo OK", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
    }

    public void BT_Close () {
        ani.SetInteger("state", 2);
        GameManager.instance.SoundClick();
        AnalyticsSystem.Send("Cross Promo CANCEL", new Dictionary<string, object> { { "Level", GameManager.instance.currentLevel } });
    }

    public void Init () {
        StartCoroutine(Load());
    }

    IEnumerator Load () {
        WWW wwwID = new WWW(urlConfig);
        yield return wwwID;
        if (string.IsNullOrEmpty(wwwID.error)) {
            loaded++;
        } else {
            loaded = 3;
            yield break;
        }
        string file = wwwID.text;
        itemData = JsonMapper.ToObject(file);
        // The first load that gets this far stores the current time as startDate, and later loads
        // count days from it.
        if (PlayerPrefs.GetString("startDate") == string.Empty) {
            PlayerPrefs.SetString("startDate", DateTime.Now.ToString());
        }
        // Parse and ToString both use the current culture. Days counts whole days only, so 2 days
        // 23 hours gives 2.
        TimeSpan passedDays = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("startDate"));
        bool isActive = (bool)itemData["CrossPromo"][ID]["active_android"];
        skipDays = (int)itemData["CrossPromo"][ID]["skip_days_android"];
        // With skip_days_android set to 3, the promo appears only once 3 full days have passed
        // since startDate.
        if (isActive && skipDays <= passedDays.Days) {
            linkToCrossPromo = itemData["CrossPromo"][ID]["link_android"].ToString();
            urlTexture = itemData["CrossPromo"][ID]["image_android"].ToString();

            WWW wwwTexture = new WWW(urlTexture);
            yield return wwwTexture;
            plate.sprite = Sprite.Create(wwwTexture.texture, new Rect(0, 0, wwwTexture.texture.width, wwwTexture.texture.height), new Vector2(0.5f, 0.5f));

            if (string.IsNullOrEmpty(wwwTexture.error)) {
                loaded++;
            } else {
                loaded = 3;
            }
        } else {
            loaded = 3;
        }
    }
}
