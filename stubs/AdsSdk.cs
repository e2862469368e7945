// Stand-in for the ad SDK (namespace CWSDK) and its tip toast: an ad service is not rebuilt. A
// rewarded video counts as watched at once and calls its callback; the other calls print what they did.
using System;

namespace CWSDK
{
	public class CWSDKManager
	{
		static CWSDKManager instance;
		public static CWSDKManager Instance { get { return instance ?? (instance = new CWSDKManager()); } }
		public void ShowRewardedVideoAd(RewardVideoADType type, Action onRewarded, bool showTip)
		{
			Console.WriteLine("Ad: rewarded video " + type + " watched");
			onRewarded?.Invoke();
		}
		public void ShowNativeInterstitial() { Console.WriteLine("Ad: native interstitial"); }
		public void HideHelperBanner() { Console.WriteLine("Ad: hide helper banner"); }
		public void ShowHelperBannerView() { Console.WriteLine("Ad: helper banner"); }
		public void ShowHelperFullscreenAd() { Console.WriteLine("Ad: helper fullscreen"); }
		public void ShowBannerView() { Console.WriteLine("Ad: banner"); }
		public void HideBanner() { Console.WriteLine("Ad: hide banner"); }
	}
}

public static class GameTools
{
	public static void ShowTip(string tip) { Console.WriteLine("Tip: " + tip); }
}
