/*
 * Keeps a single ad manager alive across scenes: the first instance to start becomes Instance and
 * survives scene loads, and later copies destroy themselves. It loads a hidden AdMob banner and an
 * interstitial and initializes Unity Ads for rewarded videos. A finished video is routed to the
 * reward chosen by InAppPurchaseScript.Instance.RewaredVideoCase. Update runs two timers that
 * raise static flags after two and three minutes, the second counting play time saved in
 * PlayerPrefs across sessions.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class adsmanager : MonoBehaviour
{
    /// <summary>
    /// totaltime continues from the "totaltime" PlayerPrefs key, while currenttime restarts at 0 on
    /// each Start.
    /// </summary>
    float totaltime, currenttime;
    /// <summary>
    /// Becomes true once saved plus current play time passes 180 seconds; this class only ever sets
    /// it to true.
    /// </summary>
    public static bool totalbool;
    [Header("AdMob Settings")]
    [HideInInspector]
    public static adsmanager Instance;
   
    // Your Admob Ad Unit ID
    private BannerView bannerView;
  
    
    // Your Admob Interstitial AdUnit
    private InterstitialAd interstitial;
    bool isInterstitalLoaded;
    public string InterstitialId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";//interestial
    public string BannerId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";//Banner ID

    [Header("Unity Ads Settings")]
    public string GameID = "YOUR_UNITY_ADS_GAME_ID"; // String will be unique for both Google and Apple version
    /// <summary>
    /// Placement ids passed to Advertisement.IsReady and Advertisement.Show.
    /// </summary>
    public string RewardedVideo = "rewardedVideo";
    public string VideoAd = "video";
    /// <summary>
    /// Becomes true once currenttime passes 120 seconds in this run; this class never resets it.
    /// </summary>
    public static bool currentbool = false;
    // Update is called once per frame
    void Update()
    {

        // The inner test sets the flag on the frame that carries the timer past 120, after which
        // the outer test stops the counting.
        if (currenttime < 120f)
        {
            currenttime += Time.deltaTime;
            if (currenttime > 120f)
            {
                currentbool = true;
            }
        }
        // A saved total already at 180 or more skips counting and sets the flag through the else
        // branch on the first frame.
        if (totaltime < 3 * 60)
        {
            totaltime += Time.deltaTime;
            if (totaltime > 3 * 60)
            {
                totalbool = true;
            }
        }
        else
        {
            totalbool = true;
        }
    }
    private void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("totaltime", totaltime);
    }
    private void Start()
    {

        //****THIS CODE IS USE TO CHECK IF THERE IS ANY DUPLICATED ADS MANAGER
        if(Instance != null)
        {
            // Returning here keeps the duplicate from replacing Instance or requesting ads again.
            DestroyImmediate(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        Instance = this;

        // A missing key reads as 0, so a first session starts counting from zero.
        totaltime = PlayerPrefs.GetFloat("totaltime");
        // Use this method if you need to load AD at the Startup
        this.RequestInterstitial();

        this.RequestBanner();

        currenttime = 0f;

        // The second argument turns on Unity Ads test mode.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(GameID, true);
        }
    }
   
    /// <summary>
    /// showVideo passes this method as the result callback, and only a Finished result grants
    /// anything.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(ShowResult result)
    {

        print("HandleRewardBasedVideoLoaded event received");

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            // Reward the user for watching the ad to completion.
            switch (InAppPurchaseScript.Instance.RewaredVideoCase)
            {
                // Cases 1, 4 and 6 reward through the in-level InGameUI, and cases 2, 3, 5, 7, 9
                // and 10 through MainMenu. Any other value grants nothing from this switch.
                case (1):
                    FindObjectOfType<InGameUI>().Reward();
                    break;
                case (10):
                    FindObjectOfType<MainMenu>().Rewardcoins();
                    break;
                case (6):
                    FindObjectOfType<InGameUI>().rewardDoubleCoins();
                    break;
                case (4):
                    FindObjectOfType<InGameUI>().rewardbullets();
                    break;
                case (2):
                    FindObjectOfType<MainMenu>().HasViewed();
                    // Each weapon case counts finished videos in its own PlayerPrefs key and
                    // unlocks at an exact count: 3, 6, 10, 15 and 19 for cases 2, 3, 5, 7 and 9.
                    // For example, the second weapon unlocks when its count goes 2 to 3. Because
                    // the test is equality, later videos keep counting without granting the weapon
                    // again.
                    int m = PlayerPrefs.GetInt("secondweaponvideo");
                    m = m + 1;
                    PlayerPrefs.SetInt("secondweaponvideo", m);
                    if (m == 3)
                        FindObjectOfType<MainMenu>().Rewardsecondwaepon();
                    break;
                case (3):
                    FindObjectOfType<MainMenu>().HasViewed();
                    int n = PlayerPrefs.GetInt("thirdweaponvideo");
                    n = n + 1;
                    PlayerPrefs.SetInt("thirdweaponvideo", n);
                    if (n == 6)
                        FindObjectOfType<MainMenu>().Rewardthirdwaepon();
                    break;
                case (5):
                    FindObjectOfType<MainMenu>().HasViewed();
                    int f = PlayerPrefs.GetInt("fifthweaponvideo");
                    f = f + 1;
                    PlayerPrefs.SetInt("fifthweaponvideo", f);
                    if (f == 10)
                        FindObjectOfType<MainMenu>().RewardFifthwaepon();
                    break;
                case (7):
                    FindObjectOfType<MainMenu>().HasViewed();
                    int s = PlayerPrefs.GetInt("seventhweaponvideo");
                    s = s + 1;
                    PlayerPrefs.SetInt("seventhweaponvideo", s);
                    if (s == 15)
                        FindObjectOfType<MainMenu>().RewardSeventhwaepon();
                    break;
                case (9):
                    FindObjectOfType<MainMenu>().HasViewed();
                    int y = PlayerPrefs.GetInt("ninethweaponvideo");
                    y = y + 1;
                    PlayerPrefs.SetInt("ninethweaponvideo", y);
                    if (y == 19)
                        FindObjectOfType<MainMenu>().RewardNinethwaepon();
                    break;
            }


            // After every finished video, the weapons are refreshed where a menu is present; a
            // level has none.
            FindObjectOfType<MainMenu>()?.LoadWeaponrySystem();

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

   
    /// <summary>
    /// Reports whether the placement that showVideo uses is ready.
    /// </summary>
    public bool isrewardedVideoAvailable()
    {
        if (Advertisement.IsReady(RewardedVideo))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The same readiness check for the placement named by VideoAd.
    /// </summary>
    public bool isVideoADAvailable()
    {
        if (Advertisement.IsReady(VideoAd))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    private void RequestBanner()
    {
        // Create a standard banner at the bottom of the screen.
        this.bannerView = new BannerView(BannerId, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
        // The banner starts loading at once but stays hidden until ShowBanner is called.
        this.bannerView.Hide();

    }

    public void RequestInterstitial()
    {

        // Each call destroys the previous interstitial object, replaces it with a new one and
        // starts loading it.
        this.interstitial?.Destroy();
        this.interstitial = new InterstitialAd(InterstitialId);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
        // Saving here means play time is also stored at Start and after every ShowInterstitial
        // call, not only on quit.
        PlayerPrefs.SetFloat("totaltime", totaltime);
    }
    public void showVideo()
    {
        ShowOptions Options = new ShowOptions();
        Options.resultCallback = HandleRewardBasedVideoRewarded;
        Advertisement.Show(RewardedVideo, Options);
        
    }
    // To show interstitial AD when we need in the code
   public void ShowInterstitial()
    {
        // Both branches request a new interstitial; when none is loaded, nothing is shown and the
        // call only starts a new load.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            this.RequestInterstitial();
        }
        else
        {
            
            this.RequestInterstitial(); 
        }
    }

    public void SetBannerPosition(MyBannerScreen myScreen)
    {
        // Setting, Pause, Pass and Fail put the banner at the top right and Loading puts it at the
        // bottom. Any other value leaves it where it is.
        switch (myScreen)
        {
            case MyBannerScreen.Setting:
                this.bannerView.SetPosition(AdPosition.TopRight); 
                break;
            case MyBannerScreen.Loading:
                this.bannerView.SetPosition(AdPosition.Bottom);
                break;
            case MyBannerScreen.Pause:
                this.bannerView.SetPosition(AdPosition.TopRight);
                break;
            case MyBannerScreen.Pass:
                this.bannerView.SetPosition(AdPosition.TopRight);
                break;
            case MyBannerScreen.Fail:
                this.bannerView.SetPosition(AdPosition.TopRight);
                break;
            default:
                break;
        }
    }

    public void ShowBanner()
    {
        // bannerView exists only after Start has run on the kept instance.
        this.bannerView.Show();
    }

    public void HideBanner()
    {
        this.bannerView.Hide();
    }
}
