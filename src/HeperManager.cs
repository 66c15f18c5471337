/*
 * Rotates full-screen ads between networks. Awake keeps one persistent instance and starts Google
 * Mobile Ads, Chartboost and Unity Ads, and Start parses a comma list of network codes. Each
 * showAdsFull call tries the next network in that list. A network with nothing ready reports
 * failure through onShowFull, which moves on to the next until every entry has been tried once.
 * The list position persists between calls, so the rotation continues where the last call stopped.
 */
using UnityEngine;
using System;
using ChartboostSDK;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class HeperManager : MonoBehaviour
{
    private static HeperManager _instance;

    //admod
    private const int ADS_ADMODE = 0;
    // FB
    private const int ADS_FB = 1;
    // Unity
    private const int ADS_UNITY = 2;
    // Chartboost
    private const int ADS_CB = 3;

    /// <summary>
    /// The init methods read the Android fields; nothing here reads the iOS ones.
    /// </summary>
    public string ADMODE_FULL_IOS;
    public string ADMODE_FULL_ANDROID;

    public string UNITY_IOS;
    public string UNITY_ANDROID;

    public string CB_IOS;
    public string CB_SIGN_IOS;
    public string CB_ANDROID;
    public string CB_SIGN_ANDROID;

    // GoogleMobileAds.Api.InterstitialAd
    private InterstitialAd admodeInterstitial;

    /// <summary>
    /// Network codes in try order: 2 Unity, 3 Chartboost, 0 admode.
    /// </summary>
    private const string DEFAULT_STEP_SHOW_ADS = "2,3,0";

    private bool isFBload = false;

    /// <summary>
    /// Next list position to try; it persists between showAdsFull calls.
    /// </summary>
    private int idxShowFull = 0;

    /// <summary>
    /// Attempts within one showAdsFull call, used to stop falling back after one pass.
    /// </summary>
    private int countShowFull = 0;

    public static int CountSHowAds = -1;

    private List<int> _liststepshow = new List<int>();

    // Constructs the object and protects from external instantiation
    protected HeperManager() { }

    public static HeperManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        var objs = FindObjectsOfType(typeof(HeperManager));
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;

        initAdmode();

        initFBAds();

        initChartboostAds();

        initUnityAds();

        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("AdsControl: Start");
        initListShow(DEFAULT_STEP_SHOW_ADS);
    }

    public void OnDestroy()
    {
    }

    private void InitializeFirebase()
    {
        Debug.Log("AdsControl: InitializeFirebase");
    }

    public void getAdsConfig()
    {

    }

    /// <summary>
    /// Each entry must parse as a short integer, or short.Parse throws; this includes an empty
    /// entry. Codes other than 0 to 3 fall to showAdmode.
    /// </summary>
    public void initListShow(String lshow)
    {
        var liststep = lshow.Split(',');
        _liststepshow.Clear();
        foreach (String str in liststep)
        {
            int ctype = short.Parse(str);
            _liststepshow.Add(ctype);
        }
    }

    //interface
    public void showAdsFull()
    {
        countShowFull = 0;
        _showAdsFull(true);
    }

    private void _showAdsFull(Boolean isbegin)
    {
        // Handles a position left past the end after initListShow shortened the list. Before Start
        // fills the list it is empty, and indexing it throws.
        if (idxShowFull >= _liststepshow.Count)
        {
            idxShowFull = 0;
        }

        int typeads = _liststepshow[idxShowFull];

        idxShowFull++;
        if (idxShowFull >= _liststepshow.Count)
        {
            idxShowFull = 0;
        }

        // With 2,3,0 and nothing ready: Unity fails, count 1 < 3 tries Chartboost, count 2 tries
        // admode, count 3 stops, and the position is back at 0.
        countShowFull++;
        switch (typeads)
        {
            case ADS_ADMODE: showAdmode();
                break;
            case ADS_FB: showFb();
                break;
            case ADS_UNITY: showUnity();
                break;
            case ADS_CB: showChartboost();
                break;
            default: showAdmode();
                break;
        }
    }

    private Boolean isNextShowFull()
    {
        Debug.Log("AdsControl: isNextShowFull");
        if (countShowFull < _liststepshow.Count)
        {
            return true;
        } else
        {
            return false;
        }
    }

    private void onShowFull(Boolean isShow, int typeads)
    {
        Debug.Log("AdsControl: onShowFull-is:" + isShow + "-type:" + typeads);
        // A shown ad ends the chain; a failure moves to the next network while attempts are fewer
        // than list entries.
        if (!isShow && isNextShowFull())
        {
            _showAdsFull(false);
        }
    }

    //admode
    private void initAdmode() {
        string adid = ADMODE_FULL_ANDROID;
        Debug.Log("AdsControl: init admode:" + adid);
        admodeInterstitial = new InterstitialAd(adid);
        admodeInterstitial.OnAdClosed += admodClose;
        admodeInterstitial.OnAdLoaded += admodeLoadOk;
        admodeInterstitial.OnAdFailedToLoad += admodeLoadFail;
        AdRequest request = new AdRequest.Builder().Build();
        admodeInterstitial.LoadAd(request);
    }

    private void showAdmode() {
        Debug.Log("AdsControl: showAdmode");
        if (admodeInterstitial != null)
        {
            if (admodeInterstitial.IsLoaded())
            {
                // Success is reported before Show, so a success never triggers fallback.
                onShowFull(true, ADS_ADMODE);
                admodeInterstitial.Show();
            }
            else
            {
                onShowFull(false, ADS_ADMODE);
            }
        } else {
            // With no interstitial, this call fails over and a new load starts for a later call.
            onShowFull(false, ADS_ADMODE);
            initAdmode();
        }
    }

    public void admodeLoadFail(object sender, AdFailedToLoadEventArgs args)
    {
        // The failed interstitial is destroyed, and dropping the reference makes the next
        // showAdmode start a new load.
        if (admodeInterstitial != null)
        {
            admodeInterstitial.Destroy();
        }
        admodeInterstitial = null;
        Debug.Log("AdsControl: admodeLoadFail");
    }

    public void admodeLoadOk(object sender, EventArgs args)
    {
        Debug.Log("AdsControl: admodeLoadOk");
    }

    /// <summary>
    /// After an ad closes, the used interstitial is destroyed and a new one starts loading for the
    /// next show.
    /// </summary>
    public void admodClose(object sender, EventArgs args)
    {
        Debug.Log("AdsControl: admodeLoadOk");
        if (admodeInterstitial != null)
        {
            admodeInterstitial.Destroy();
            admodeInterstitial = null;
        }
        initAdmode();
    }

    //FB
    private void initFBAds()
    {
    }

    private void showFb()
    {
        // Always reports failure, so this entry passes straight to the next network.
        onShowFull(false, ADS_FB);
    }

    //UNITY Ads
    private void initUnityAds()
    {
        if (!Advertisement.isInitialized)
        {
            string idAds = UNITY_ANDROID;
            Debug.Log("AdsControl: init UNITY:" + idAds);
            Advertisement.Initialize(idAds);
        }

    }

    private void showUnity()
    {
        Debug.Log("AdsControl: showUnity");
        if (Advertisement.IsReady())
        {
            onShowFull(true, ADS_UNITY);
            Advertisement.Show();
        } else
        {
            onShowFull(false, ADS_UNITY);
        }
    }

    //chartboost
    private void initChartboostAds()
    {
        Debug.Log("AdsControl: initChartboostAds");
        Chartboost.CreateWithAppId(CB_ANDROID, CB_SIGN_ANDROID);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    private void showChartboost()
    {
        Debug.Log("AdsControl: showChartboost");
        if (Chartboost.hasInterstitial(CBLocation.Default)) {
            onShowFull(true, ADS_CB);
            Chartboost.showInterstitial(CBLocation.Default);
        } else {
            // With nothing cached, it requests an ad for a later call and falls back now.
            Chartboost.cacheInterstitial(CBLocation.Default);
            onShowFull(false, ADS_CB);
        }
    }
}
