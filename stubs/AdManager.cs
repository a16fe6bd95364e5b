// Stand-in for the ad SDK's manager that UIMANAGER calls: a singleton whose interstitial prints one line.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	void Awake()
	{
		instance = this;
	}
	public void showInterstitial()
	{
		Debug.Log("AdManager shows an interstitial (showInterstitial)");
	}
}
