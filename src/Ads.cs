/*
 * Loads and shows ads from two ad libraries, and separately keeps a running play-time total. On
 * enable it requests an AdMob native banner, then after 0.5 s a plain interstitial, and after 1 s
 * a second interstitial. That second interstitial's load, open and close events set flags and call
 * the menu's reward method. Unity Ads videos are shown only when ready, and a fully watched one
 * rewards the player through the same menu. Every 10 seconds of game time it adds 10 to a
 * play-time total kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements ;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class Ads : MonoBehaviour {

	public string InterstitialAdID, NativeAdUnitID;
	public MainMenus _mainMenu;
	public Image NativeAdImage;
	public Text NativeAdText;
	InterstitialAd interstitial, VideoInterstitial;
	CustomNativeTemplateAd customNativeTemplateAd;
	NativeExpressAdView nativeExpressAdView;
	[HideInInspector]
	public bool videoAdLoaded, openedVideoAd, doReward;
	bool adLoaded;
	Texture2D mainImageTexture;
	string headline;
	float timeTrack;
	// Use this for initialization
	void Start () {
		// The first play-time tick comes 10 seconds after start.
		timeTrack = Time.time + 10;
	}
	void OnEnable(){
		RequestNativeAd();
		Invoke("RequestInterstitialAd",0.5f);
		Invoke("RequestVideoAd",1f);
	}
	// Update is called once per frame
	void LateUpdate () {
		// timeTrack moves by only 10 per tick, so missed ticks after a stall are caught up one per
		// frame: a frame at 35 s with timeTrack 10 starts ticks on three consecutive frames
		// (timeTrack becomes 20, 30, 40).
		if(timeTrack < Time.time){
			float totalTime = PlayerPrefs.GetFloat("totalTimePlayed",0f);
			PlayerPrefs.SetFloat("totalTimePlayed",totalTime + 10f);
			timeTrack+=10;
			if(_mainMenu){
				_mainMenu.updateGameTime();
			}

		}
	}

	public void RequestNativeAd(){
		// The view is built and loaded on the first call only; later calls just show it again.
		if(nativeExpressAdView == null){
		nativeExpressAdView = new NativeExpressAdView (NativeAdUnitID, new AdSize(280, 80),AdPosition.TopRight);
		nativeExpressAdView.LoadAd (new AdRequest.Builder ().Build ()); 
	}else{
			nativeExpressAdView.Show();
		}
	}

	public void NativeAdClick(string clickType){
	}

	public void HandleOnAdLoaded (object sender, EventArgs  args){
		print ("OnAdLoaded event received.");
		videoAdLoaded = true;
	}

	public void HandleOnAdOpening (object sender, EventArgs  args){
		print ("OnAdLoaded event received.");
		openedVideoAd = true;
	}

	public void HandleOnAdClose (object sender, EventArgs  args){
		print ("OnAdLoaded event received.");
		_mainMenu.RewardPlayer();
	}

	public void RequestInterstitialAd(){
		// Each call replaces the interstitial with a freshly loading one, which is why both show
		// methods request again right after showing.
		interstitial = new InterstitialAd(InterstitialAdID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public void RequestVideoAd(){
		VideoInterstitial = new InterstitialAd(InterstitialAdID);
		VideoInterstitial.OnAdLoaded += HandleOnAdLoaded;
		VideoInterstitial.OnAdOpening += HandleOnAdOpening;
		VideoInterstitial.OnAdClosed += HandleOnAdClose;
		VideoInterstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void showInterstitial(){
		if(interstitial.IsLoaded()){
			interstitial.Show();
			RequestInterstitialAd();
		}
	}

	public void showUnityVideo(){
		// Outside the editor this shows the AdMob interstitial, if it is loaded, and then requests
		// the next one.
		if(!Application.isEditor){
			if(interstitial.IsLoaded()){
				interstitial.Show();
				RequestInterstitialAd();
			}
		}
	}

	public void destroyNativeAd(){
		nativeExpressAdView.Hide();
	}

	public void showNativeAd(){
		nativeExpressAdView.Show();
	}

	void HandleCustomNativeAdLoaded(object sender, CustomNativeEventArgs args){
		customNativeTemplateAd = args.nativeAd;
		adLoaded = true;
	}

	public void showSimpleVideoAd(){
		// When Unity Ads reports no ad ready, nothing is shown and no callback fires.
		if(Advertisement.IsReady()){
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show("video", options);
		}
	}

	public void showVideoAd(){
		if(Advertisement.IsReady()){
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result){
		switch(result){
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// Only a fully watched video rewards the player; skipped and failed results are just
			// logged.
			_mainMenu.RewardPlayer();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			
			break;
		}
	}
}
