using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class AdsControl : Singleton<AdsControl, AdsControl>
{
	protected BannerView bannerView;
	protected InterstitialAd interstitial;
	protected InterstitialAd rewardBaseVideo;

	public AudioSource bgm;
	public AudioSource sfx;

	public AudioClip buttonFX, objFX, coinFX, wrongFX, winFX, loseFX, starFX, startGame1, startGame2;

	public Sprite backgroundArcade, backgroundClassic, backgroundEndless;

	public int max_arcade, max_classic, max_hard;

	public string ANDROID_BANNER_ID = "NHẬP ANDROID ID ADSMOB BANNER Ở ĐÂY";
	public string ANDROID_INTERSTITIAL_ID = "NHẬP ANDROID ID ADSMOB FULLSCREEN Ở ĐÂY";
	public string REWARD_ANDROID = "YOUR_REWARD_AD_UNIT_ID";
	public string IOS_BANNER_ID = "NHẬP IOS ID ADSMOB BANNER Ở ĐÂY";
	public string IOS_INTERSTITIAL_ID = "NHẬP IOS ID ADSMOB FULLSCREEN Ở ĐÂY";
	public string REWARD_IOS = "YOUR_REWARD_AD_UNIT_ID";
	public string rateLink = "RATE LINK STORE";
	public string topLink = "TOP BUTTON LINK";
	public string botLink = "BOTTOM  BUTTON LINK";

	void Start()
	{
		RequestBanner();
		RequestInterstitial();
		RequestReward();
	}
	public void RequestReward()
	{
		string adUnitId = string.Empty;
#if UNITY_IOS
		adUnitId = REWARD_IOS;
#else
		adUnitId = REWARD_ANDROID;
#endif
		rewardBaseVideo = new InterstitialAd(adUnitId);
		rewardBaseVideo.OnAdClosed += OnRewarded;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBaseVideo.LoadAd(request);
	}

	public void PlaySoundFX(AudioClip audio)
	{
		sfx.PlayOneShot(audio);
	}
	public void ApplySound()
	{
		// A missing key reads as 1, so both channels start unmuted.
		bool a = PlayerPrefs.GetInt("bgm", 1) == 1;
		bool b = PlayerPrefs.GetInt("sfx", 1) == 1;

		bgm.mute = !a;
		sfx.mute = !b;
	}

	public void RequestBanner()
	{
		string adUnitId = string.Empty;
#if UNITY_IOS
		adUnitId = IOS_BANNER_ID;
#else
		adUnitId = ANDROID_BANNER_ID;
#endif

		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.OnAdClosed += OnBannerViewClosed;
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		// Loads hidden; it appears only after Show(AdsType.Banner, true).
		bannerView.Hide();
	}



	public void RequestInterstitial()
	{
		string adUnitId = string.Empty;
#if UNITY_IOS
		adUnitId = IOS_INTERSTITIAL_ID;
#else
		adUnitId = ANDROID_INTERSTITIAL_ID;
#endif

		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdClosed += OnInterstitialClosed;

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	/// <summary>
	/// Each closed interstitial is destroyed and replaced so another can load.
	/// </summary>
	public void OnInterstitialClosed(object sender, EventArgs args)
	{
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		RequestInterstitial();
	}

	public void OnBannerViewClosed(object sender, EventArgs args)
	{
		if (bannerView != null)
		{
			bannerView.Destroy();
		}
		RequestBanner();
	}

	public void Show(AdsType type, bool isShowing = false)
	{
		// A separate if, not else-if; isShowing matters only for banners.
		if (type == AdsType.Banner)
		{
			if (isShowing)
				bannerView.Show();
			else
				bannerView.Hide();
		}
		if (type == AdsType.Interstitial)
		{
			if (interstitial.IsLoaded())
				interstitial.Show();
		}
		else if (type == AdsType.Reward)
		{
			if (rewardBaseVideo.IsLoaded())
				rewardBaseVideo.Show();
		}
	}

	public void OnRewarded(object sender, EventArgs args)
	{
		if (rewardBaseVideo != null)
		{
			rewardBaseVideo.Destroy();
		}
		RequestReward();

		// Runs when the reward advert closes. The used advert is destroyed and a fresh one
		// requested before granting, so the next Show has one loading.
		IReward iReward = IReward.Nothing;
		//Random Reward
		int random = UnityEngine.Random.Range(1, 3);
		iReward = (IReward)random;

		switch (iReward)
		{
			case IReward.Hint:
				MapData<Map>.instance.hintTimes++;
				MapData<Map>.instance.hintText.text = MapData<Map>.instance.hintTimes.ToString();
				break;
			case IReward.Shuffling:
				MapData<Map>.instance.shufflingTimes++;
				MapData<Map>.instance.shufflingText.text = MapData<Map>.instance.shufflingTimes.ToString();
				break;
		}

		// Adds between 0.5 and 1.5 to the timer on every close, whichever reward was picked.
		MapData<Map>.instance.timer += UnityEngine.Random.Range(0.5f, 1.5f);
	}
}
