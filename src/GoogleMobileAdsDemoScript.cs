using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using System.Collections;

/// <summary>
/// Requests interstitial and rewarded video ads and grants extra moves or time when a rewarded
/// video completes. Requests start when the network is reachable.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{


	private BannerView bannerView;
	private InterstitialAd interstitial;
	private NativeExpressAdView nativeExpressAdView;
	private RewardBasedVideoAd rewardBasedVideo;

	private float deltaTime=0.0f;
	public GameObject levelmanagerGameObject;
	private LevelManager _levelmanager;

	/// <summary>
	/// Requested_RewardVideo is set when a load is requested and cleared when the video closes or
	/// fails to load. loadingVideo stops a second loading coroutine from starting, and
	/// stopthreadLoadVideo tells a running one to quit.
	/// </summary>
	bool Requested_RewardVideo;
	bool loadingVideo;
	bool watchtoendvideo;
	bool stopthreadLoadVideo;
	bool Requested_Interstitial;
	bool startcheckvideo;
	bool reinstancevideo;
	public bool FullBannerLoaded;

	private static string outputMessage = string.Empty;

	public static string OutputMessage
	{
		set { outputMessage = value; }
	}

	void Awake ()
	{
	}

	public void Start ()
	{
		// Handlers are attached only once, here or later in Update, so they are not subscribed
		// twice to the shared RewardBasedVideoAd instance.
		reinstancevideo = true;

		//Instance now
		_levelmanager = levelmanagerGameObject.GetComponent<LevelManager> ();


		if (Application.internetReachability != NetworkReachability.NotReachable) {
			InstanceRewardVideo ();
			reinstancevideo = false;
		}

		StartCoroutine (WaitLoadAdsVideo ());

	}

	void InstanceRewardVideo ()
	{
		
		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		this.rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
	}

	/// <summary>
	/// Holds off the first rewarded-video request for 10 seconds after Start.
	/// </summary>
	IEnumerator WaitLoadAdsVideo() {
		yield return new WaitForSeconds (10);
		startcheckvideo = true;
		yield return null;
	}

	/// <summary>
	/// The rewarded-video object is a shared singleton that outlives this component, so its
	/// handlers are removed here and again in OnDestroy. Removing a handler that is not attached
	/// has no effect.
	/// </summary>
	void OnDisable ()
	{
		if (this.rewardBasedVideo == null) {
			return;
		}

		// Called when an ad request has successfully loaded.
		this.rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
	}

	void OnDestroy ()
	{
		if (this.rewardBasedVideo == null) {
			return;
		}

		// Called when an ad request has successfully loaded.
		this.rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;


	}

	/// <summary>
	/// Waits frame by frame until the video has loaded or the user cancels, then shows the video.
	/// </summary>
	IEnumerator LoadingRewardVideo ()
	{
		//Desactive watch video menu
		loadingVideo = true;
		_levelmanager.HideMenu (_levelmanager.menuRewardvideo);
		//Active Loading menu
		_levelmanager.ShowMenu (_levelmanager.menuLoadingVideo);

		// If loading never finishes, this loop runs until "closemenu_loading" sets
		// stopthreadLoadVideo.
		while (!stopthreadLoadVideo && !rewardBasedVideo.IsLoaded ()) {
			// Wait a frame and try again.
			yield return null;
		}

		if (!stopthreadLoadVideo) {
			
			loadingVideo = false;
			_levelmanager.menuLoadingVideo.SetActive (false);
			ShowRewardBasedVideo ();
		}
		yield return null;
	}

	public void AdsClickEvent (string buttoneventname)
	{
		if (buttoneventname == "watch") {
			
				GameManager.isadding = true;
				// This is true from a load request until the video closes or fails to load.
				if (Requested_RewardVideo) {
					stopthreadLoadVideo = false;
					if (!loadingVideo) {
						loadingVideo = true;
						StartCoroutine (LoadingRewardVideo ());
					}

				} else {
					//desativate watchvideo menu
					_levelmanager.HideMenu (_levelmanager.menuRewardvideo);
					//active no conecction menu
					_levelmanager.ShowMenu (_levelmanager.menuNoConection);
				}

		} else if (buttoneventname == "closemenu_reward") {
			_levelmanager.HideMenu (_levelmanager.menuRewardvideo);
			_levelmanager.CheckLevelStatus ();
		} else if (buttoneventname == "closemenu_noconection") {
			_levelmanager.HideMenu (_levelmanager.menuNoConection);
			_levelmanager.ShowMenu (_levelmanager.menuRewardvideo);
		} else if (buttoneventname == "closemenu_loading") {
			loadingVideo = false;
			stopthreadLoadVideo = true;
			_levelmanager.HideMenu (_levelmanager.menuLoadingVideo);
			_levelmanager.ShowMenu (_levelmanager.menuRewardvideo);
		} else if (buttoneventname == "retry_video") {
			if (Requested_RewardVideo) {
				_levelmanager.menuNoConection.SetActive (false);
				stopthreadLoadVideo = false;
				//watch video
				if (!loadingVideo) {
					loadingVideo = true;
					StartCoroutine (LoadingRewardVideo ());
				}

			}
		}

	}

	public void Update ()
	{
		
		// The rewarded video is requested only after the 10-second delay and with the network
		// reachable, and again after each close or failed load.
		if (startcheckvideo && !Requested_RewardVideo) {

			if (Application.internetReachability != NetworkReachability.NotReachable) {
				if (reinstancevideo) {
					InstanceRewardVideo ();
					reinstancevideo = false;
				}

				RequestRewardBasedVideo ();
				Requested_RewardVideo = true;

			}
		}
		// Checked every frame. Closing an interstitial clears the flag, so the next one is
		// requested as soon as the network is reachable.
		if (!Requested_Interstitial) {
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				RequestInterstitial ();
				Requested_Interstitial = true;
			}
		}


	}

	// Returns a default ad request.
	private AdRequest CreateAdRequest ()
	{
		return new AdRequest.Builder().Build();
	}

	private void RequestBanner ()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";

		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);

		// Called when an ad request has successfully loaded.
		this.bannerView.OnAdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		this.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		// Called when an ad is clicked.
		this.bannerView.OnAdOpening += HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		this.bannerView.OnAdClosed += HandleAdClosed;
		// Called when the ad click caused the user to leave the application.
		this.bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

		// Load a banner ad.
		bannerView.LoadAd (CreateAdRequest ());
	}

	private void RequestInterstitial ()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";

		interstitial = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		this.interstitial.OnAdOpening += HandleInterstitialOpened;
		// Called when the ad is closed.
		this.interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad
		interstitial.LoadAd(CreateAdRequest());

	}

	private void RequestNativeExpressAdView()
	{
		string adUnitId = "ca-app-pub-3940256099942544/1072772517";

		// Create a 320x150 native express ad at the top of the screen.
		this.nativeExpressAdView = new NativeExpressAdView(adUnitId, new AdSize (320,150), AdPosition.Top);

		// Called when an ad request has successfully loaded.
		this.nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
		// Called when an ad request failed to load.
		this.nativeExpressAdView.OnAdFailedToLoad += HandleNativeExpressAdFailedToLoad;
		// Called when an ad is clicked.
		this.nativeExpressAdView.OnAdOpening += HandleNativeExpressAdOpened;
		// Called when the user returned from the app after an ad click.
		this.nativeExpressAdView.OnAdClosed += HandleNativeExpressAdClosed;
		// Called when the ad click caused the user to leave the application.
		this.nativeExpressAdView.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

		// Load a native express ad.
		nativeExpressAdView.LoadAd(CreateAdRequest());
	}

	private void RequestRewardBasedVideo()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";

		// Load a reward based video ad
		rewardBasedVideo.LoadAd(CreateAdRequest(), adUnitId);
	}

	public void ShowInterstitial ()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			print ("Interstitial is not ready yet");
		}
	}

	private void ShowRewardBasedVideo()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			print("Reward based video ad is not ready yet");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		FullBannerLoaded = true;
		print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		FullBannerLoaded = false;
		interstitial.Destroy();
		Requested_Interstitial = false;
		print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region Native express ad callback handlers

	public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdLoaded event received");
	}

	public void HandleNativeExpressAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleNativeExpressAdOpened(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdOpened event received");
	}

	public void HandleNativeExpressAdClosed(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdClosed event received");
	}

	public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Requested_RewardVideo = false;
		print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		CloseRewardVideo ();

	}

	/// <summary>
	/// The SDK calls this when the video is watched to the end. It must run before the close
	/// handler, or CloseRewardVideo treats the level as failed.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		RewardedVideo ();
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}

	void CloseRewardVideo ()
	{
		_levelmanager.HideMenu (_levelmanager.menuRewardvideo);
		_levelmanager.HideMenu (_levelmanager.menuLoadingVideo);
		_levelmanager.HideMenu (_levelmanager.menuNoConection);
		if (!watchtoendvideo) {
			_levelmanager.LevelFailed ();
			GameManager.isadding = true;
		} 
		watchtoendvideo = false;
		Requested_RewardVideo = false;
	}

	void RewardedVideo ()
	{
		watchtoendvideo = true;
		//Give more time and more moves
		if (_levelmanager.bonusMoves) {
			// These assign set values rather than adding to what is left: 3 moves and 20 time
			// units.
			_levelmanager.MovesCountDown = 3;
		}
		if (_levelmanager.bonusTime) {
			_levelmanager.TimesCountDown = 20;
		}
		if (_levelmanager.limittime) {
			_levelmanager.StopTimeCountDown = false;
			_levelmanager.ContinuesCountDownTime ();
		}
		GameManager.isadding = false;
	}

	#endregion
}
