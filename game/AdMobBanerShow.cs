/*
 * Shows a top-of-screen banner ad and an in-game panel that offers to remove ads. Start wires the
 * MobPanel buy and close buttons, hides the panel and creates the banner. Every 30 seconds of game
 * time, outside the Global_Map and Select_Menu scenes, Update requests an ad while the stored
 * banner flag is 0, and HandleAdLoaded shows it. OnGUI draws a button over the banner that hides
 * it and brings the panel on screen. Close1 hides the panel and starts a purchase; Close2 only
 * hides it.
 */
using DRADELOR.Events;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobBanerShow : MonoBehaviour
{
    public GUISkin skin;
    public GUISkin deff_skin;
    public static GameObject BG_Banner;

    string AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
    string AD_BUNIT_ID = "YOUR_SECOND_AD_UNIT_ID";
    BannerView bannerView;
    int time_Lifecycle = 30;
    float last_show_time = 0.0f;


    static bool baner_show = false;


    public static string MSG = "Test mMSG";
    /// <summary>
    /// Stored in PlayerPrefs, which returns 0 for an unset key, so banners are requested and shown
    /// until some code stores a nonzero value.
    /// </summary>
    public static int IsBannerOn
    {
        get { return PlayerPrefs.GetInt("banner_status"); }
        set { PlayerPrefs.SetInt("banner_status", value); }
    }
    static bool ShowPopup = false;

    float dpi_x;
    float dpi_y;

    void Start ( )
    {
        skin = Resources.Load("GUI/MyGUISkin", typeof(GUISkin)) as GUISkin;
        BG_Banner = GameObject.Find("MobPanel");
        BG_Banner.transform.FindChild("b_Buy").GetComponent<BasicControl>().addEventListener(DRADELOR_Event.BUTTON_CLICK, (target, args) => Close1());
        BG_Banner.transform.FindChild("b_Close").GetComponent<BasicControl>().addEventListener(DRADELOR_Event.BUTTON_CLICK, (target, args) => Close2());
        IAPPManager.Init();

        // Scale against an 800x460 layout: a 1600-pixel-wide screen gives 2, so the close button
        // becomes 120 pixels square.
        dpi_x = Screen.width / 800.0f;
        dpi_y = Screen.height / 460.0f;

        Close2();
        
        bannerView = new BannerView(AD_UNIT_ID, AdSize.Banner, AdPosition.Top);
        bannerView.AdLoaded += HandleAdLoaded;

        MSG = (IsBannerOn).ToString();
    }

    void OnDisable()
    {
        bannerView.Destroy();
    }

    void HandleAdLoaded(object sender, System.EventArgs e)
    {
        
        // The flag is checked again when the ad loads, so a nonzero value stored after the request
        // keeps this ad hidden.
        if (IsBannerOn == 0)
        {
          bannerView.Show();
          baner_show = true;
        }
     
    }

    void GetBanner()
    {
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    void Update ( )
    {
        if (Time.time > last_show_time + time_Lifecycle)
        {
            last_show_time = Time.time;
            if (Application.loadedLevelName != "Global_Map" && Application.loadedLevelName != "Select_Menu")
            {
                if (IsBannerOn == 0)
                {
                    GetBanner();
                }
            }
        }
    }
    
    void OnGUI()
    {
        GUIStyle myStyle = new GUIStyle();
        myStyle.fontSize = 20;
        deff_skin = GUI.skin;
        GUI.skin = skin;
        if (baner_show)
        {
            if (Application.loadedLevelName != "Global_Map" && Application.loadedLevelName != "Select_Menu")
            {
                if (GUI.Button(new Rect(2, 2, 60 * dpi_x, 60 * dpi_x), string.Empty))
                {
                    bannerView.Hide();
                    baner_show = false;
                    ShowPopup = true;

                }	          
            }
        }

        GUI.skin = deff_skin;
        if (ShowPopup)
        {
            // This is reapplied on every OnGUI call while ShowPopup is set, so Close1 and Close2
            // clear the flag before moving the panel off screen.
            BG_Banner.transform.position = new Vector3(0, 0, -1);
        }
    }

    public static void Close1()
    {
        ShowPopup   = false;
        BG_Banner.transform.localPosition = new Vector3(10000,0,0);
        IAPPManager.PurchaseProduct("ua.com.elsanor.cb.remove_ad");
    }
    public static void Close2()
    {
        ShowPopup = false;
        BG_Banner.transform.localPosition = new Vector3(10000, 0, 0);
    }
}
