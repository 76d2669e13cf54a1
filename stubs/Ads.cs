// Stand-in for the ad service (not rebuilt): prints what it is asked. Ads are on (nothing bought);
// only a test's own call may set IsAd.
using System;

public static class AdUtility
{
	public static bool IsAd { get; set; } = true;
}

public class AdManager
{
	public static AdManager Instance { get; } = new AdManager();

	public void Init() => Console.WriteLine("ads: init");
	public void BannerShow(string[] names) => Console.WriteLine("banner shown: " + string.Join(", ", names));
	public void BannerHide(string[] names) => Console.WriteLine("banner hidden: " + string.Join(", ", names));
}

public class AdInterstitial
{
	public static AdInterstitial Instance { get; } = new AdInterstitial();

	public void InterstitialShow() => Console.WriteLine("interstitial shown");
}
