/*
 * Singleton bridge that calls Java methods by name on the current Android activity; a duplicate
 * instance destroys itself and the first survives scene loads.
 */
using UnityEngine;

public class CSharpCallAndroid : MonoBehaviour
{
    public static CSharpCallAndroid Instance;
    AndroidJavaClass aj = null;
    AndroidJavaObject ao = null;


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {   aj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // ao is set only here, so every method below needs Start to have run first.
        ao = aj.GetStatic<AndroidJavaObject>("currentActivity");
    }
   public void ShowPrivacy()
   {
       ao.Call("showPrivacy");
   }
   public  int IsSkip()
   {
       return ao.Call<int>("isSkip");
   }
   public void ShowMainAd()
   {
       ao.Call("showMainAd");
   }
   public void ShowRewardAd()
   {
       ao.Call("showRewardAd");
   }
   public void ShowNextAd()
   {
       ao.Call("showNextAd");
   }
   public void ShowInterAd()
   {
       ao.Call("showInterAd");
   }
}
