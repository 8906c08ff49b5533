// Stand-in for the ad networks' SDKs behind AdsManager: each call prints one line naming the ad asked for,
// and no ad shows.
using System;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	static void Ask(string ad) => Console.WriteLine("ad asked for: " + ad);

	public void ShowHeyzapp() => Ask("Heyzap");
	public void ShowInterstitial() => Ask("interstitial");
	public void ShowUnityaddAndAdmob() => Ask("Unity Ads and AdMob");
	public void ShowStartApp() => Ask("StartApp");
	public void ShowUnityaddAndHeyzapp() => Ask("Unity Ads and Heyzap");
}
