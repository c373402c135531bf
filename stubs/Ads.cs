// Stand-ins for outside code the scripts name: the mobile ads SDK (GoogleMobileAds, declarations
// only), the interstitial ad service (MIRETRA_Interstitial: shows no ad) and the image effect
// BlurOptimized (UnityStandardAssets.ImageEffects: only enabled and disabled, nothing is drawn).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour { }
}

public class MIRETRA_Interstitial : MonoBehaviour
{
	/// <summary>Shows no ad; logs that one was asked for.</summary>
	public void showInterstitial()
	{
		Console.WriteLine("Ad stand-in: an interstitial was asked for, none is shown");
	}
}
