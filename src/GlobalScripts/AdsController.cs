/*
 * Singleton that drives the ads. It checks reachability every 10 seconds until online, then starts
 * Unity Ads and Google Mobile Ads and loads an interstitial. Outside MainMenu, each left click
 * counts toward needClicksToShowAds; reaching it shows a loaded interstitial, resets the count and
 * pauses counting for a 120-second cooldown. A closed or failed ad reloads 10 seconds later.
 * Rewarded videos go through Unity Ads and, once finished, make AdsDialogWindow close and show the
 * hint. blockCounter, also set by AdsDialogWindow, pauses counting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

namespace GlobalScripts
{
    public class AdsController : MonoBehaviour
    {

        public static AdsController Instance;

        InterstitialAd interstitialAdObj;
        BannerView bannerAdObj;

        [HideInInspector]
        public bool blockCounter;

        bool interstitialIsCooldowning;

        bool bannerHiden;
        public int needClicksToShowAds = 120;
        int clickCounter;
        void Awake()
        {
            // The first instance is kept; any later one destroys its GameObject.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        void Start()
        {
        
            blockCounter = false;
            interstitialIsCooldowning = false;
            // First check after 3 seconds, then every 10 seconds until a connection is seen.
            InvokeRepeating("TryToConnect", 3f, 10f);
        }


        void Update()
        {

            if (Input.GetMouseButtonDown(0))
            {

                // Clicks made while blocked or cooling down are not counted at all.
                if (SceneManager.GetActiveScene().name != "MainMenu" && !blockCounter&&!interstitialIsCooldowning)
                {
                    clickCounter++;
                    Debug.Log("ClickCounter = " + clickCounter);
                    // With the default 120, the 120th counted click triggers; the count goes back
                    // to 0 even if no interstitial was loaded, so the next try needs another full
                    // 120 clicks.
                    if (clickCounter >= needClicksToShowAds)
                    {
                        if (interstitialAdObj != null && interstitialAdObj.IsLoaded())
                        {
                            Debug.Log("ShowInt");
                            ShowInterstitial();

                        }
                        clickCounter = 0;
                    }
                }
            }
        }
        void TryToConnect()
        {
            string ID = "UNITY_ADS_GAME_ID";
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ID = "UNITY_ADS_GAME_ID_IOS";
            }
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // Stops the repeating check once online, so initialization runs a single time.
                CancelInvoke("TryToConnect");
                Advertisement.Initialize(ID);

                Debug.Log("AdsInitializing");


                string appId = "ADMOB_APP_ID";
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    appId = "ADMOB_APP_ID_IOS";
                }

                MobileAds.Initialize(appId);
                LoadInterstitialAd();
                
            }
            else
            {
                Debug.Log("Error. Check internet connection!");
                // While offline, clicks stop counting until LoadInterstitialAd clears this flag.
                blockCounter = true;
            }


        }


        public void LoadInterstitialAd()
        {
            // The old interstitial is destroyed before a new one is built, so only one is held at
            // a time.
            if (interstitialAdObj != null)
            {
                interstitialAdObj.Destroy();
            }

            string adUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                adUnitId = "ADMOB_INTERSTITIAL_UNIT_ID_IOS";
            }

            interstitialAdObj = new InterstitialAd(adUnitId);

           
            interstitialAdObj.OnAdClosed += HandleAdClosed;

       
            interstitialAdObj.OnAdFailedToLoad += HandleOnFailed;

            AdRequest request = new AdRequest.Builder().Build();
            
            interstitialAdObj.LoadAd(request);
            // Clears the block as soon as the request is sent, which also lifts the offline block
            // set in TryToConnect.
            Instance.blockCounter = false;
            Debug.Log("InterstitialInitialized");
        }


        public void LoadBannerAd()
        {
            if (bannerAdObj != null)
            {
                bannerAdObj.Destroy();
            }

            string adUnitId = "ADMOB_BANNER_UNIT_ID";  
            // The same banner unit is used on every platform, placed at the top of the screen.
            bannerAdObj = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

         
            bannerAdObj.OnAdClosed += BannerOnClose;

          
            bannerAdObj.OnAdFailedToLoad += BannerOnFailed;

            AdRequest request = new AdRequest.Builder().Build();
            
            bannerAdObj.LoadAd(request);

            Debug.Log("BannerInitialized");
        }

        public void ShowInterstitial()
        {

            Debug.Log("ShowInt");
            // Does nothing when the ad is not loaded; the cooldown starts only when it is really
            // shown.
            if (interstitialAdObj.IsLoaded())
            {
                interstitialAdObj.Show();
                StartCoroutine(InterstitialCooldown());
            }
        }


        public void ShowBanner()
        {
        }

        public void HideBanner()
        {
            bannerAdObj.Hide();
            bannerHiden = true;
        }


        /// <summary>
        /// Returns true only when Unity Ads reported ready and the show was requested; the outcome
        /// arrives later in HandleShowResult.
        /// </summary>
        public bool ShowRewardedVideo()
        {
            if (Advertisement.IsReady())
            {
                
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
                return true;
            }

            Debug.Log("ScreenController ShowWaitReward");
            
            return false;
        }

        public void BannerOnFailed(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("BannerOnFailed");
            // Invoke finds the method by name, so these strings must match the method names.
            Invoke("LoadBannerAd", 10f);
        }
        public void BannerOnClose(object sender, System.EventArgs args)
        {
            Debug.Log("BannerOnClose");
            bannerAdObj.Destroy();
            Invoke("LoadBannerAd", 10f);
        }
        public void HandleOnFailed(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("InterOnFailed");
            Invoke("LoadInterstitialAd", 10f);
        }

        public void HandleAdClosed(object sender, System.EventArgs args)
        {
            

            Debug.Log("InterOnClosed");
            Invoke("LoadInterstitialAd", 10f);
        }
        void HandleShowResult(ShowResult result)
        {
            // Only a finished video gives the reward: the click count resets, the dialog closes
            // and the hint shows; skipped or failed videos only log.
            if (result == ShowResult.Finished)
            {
                Debug.Log("Video completed - Offer a reward to the player");
                clickCounter = 0;
                AdsDialogWindow.Instance.CloseDialogWindow();
                AdsDialogWindow.Instance.ShowHint();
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

        IEnumerator InterstitialCooldown()
        {
            // Update skips counting while this is true, which lasts 120 seconds after each shown
            // interstitial.
            interstitialIsCooldowning = true;
            yield return new WaitForSeconds(120);
            interstitialIsCooldowning = false;
        }
    }
}
