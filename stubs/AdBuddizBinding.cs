// Stand-in for the AdBuddiz ad service, which is not rebuilt here: it only logs that an ad was shown.
using UnityEngine;

public class AdBuddizBinding
{
	public static void ShowAd () => Debug.Log ("AdBuddiz: ad shown");
}
