// Stand-in for the Android side that AndroidJavaClass reaches: the Java class com.unity3d.player.UnityPlayer and
// the game's activity it hands out as currentActivity. Each method prints one line of what it would show;
// isSkip answers 0 unless a test sets skip.
using System;

namespace com.unity3d.player
{
	public class UnityPlayer { public static Activity currentActivity = new Activity(); }
	public class Activity
	{
		public int skip;
		static void Show(string what) => Console.WriteLine("activity shows " + what);
		public void showPrivacy() => Show("the privacy page (showPrivacy)");
		public int isSkip() => skip;
		public void showMainAd() => Show("the main ad (showMainAd)");
		public void showRewardAd() => Show("a reward ad (showRewardAd)");
		public void showNextAd() => Show("the next-level ad (showNextAd)");
		public void showInterAd() => Show("an interstitial ad (showInterAd)");
	}
}
