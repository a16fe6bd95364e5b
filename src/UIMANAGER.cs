/*
 * Level UI controller. It shows the level number and wires the home and reset buttons. It opens
 * either the success or the failure panel, whichever comes first, and saves progress on success.
 * Other scripts reach it through inst, and bombs set levelfail. It also swaps the LightRays2D
 * object for a randomly chosen sprite.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine;

public class UIMANAGER : MonoBehaviour
{
    public AudioSource AS;
       public AudioClip n1;
    public static UIMANAGER inst;
    GameObject mycam;
   public GameObject LCPANEL;
   public GameObject LFPANEL;
   [SerializeField]int no;
   public GameObject PE;
    public bool levelfail;
    int i;
    public PhysicMaterial physicss;

    public Text levelno;

    public GameObject EE;
    public Sprite[] sprites;
    private Button backHomeBtn;

    private Button resetBtn;
    void Start()
    {inst = this;
        AS = GetComponent<AudioSource>();
          
        
        mycam = GameObject.FindGameObjectWithTag("MainCamera");
              // The confetti object must be a direct child of the main camera with exactly this
              // name.
              PE = mycam.transform.Find("ConfettiExplosionRainbow").gameObject; 
              no = PlayerPrefs.GetInt("LEVEL");
              levelno.text = "关卡 "+no;

        backHomeBtn = transform.Find("BackHomeBtn").GetComponent<Button>();
        resetBtn = transform.Find("ResetBtn").GetComponent<Button>();
        backHomeBtn.onClick.AddListener(OnBackHomeBtnClick);
        resetBtn.onClick.AddListener(OnResetBtnClick);
        CreateSprite();
    }

    // Update is called once per frame
    void Update()
    {
		if(levelfail)
		{if(i==0)
		   { 
		        // i makes the delayed LF run only once, even though levelfail stays true on every
		        // later frame.
		        Invoke("LF",0.5f);
			    i++;
				
		   }
		}
    }
   public void LC()
   {
       Debug.Log("游戏成功");
	   // Each panel checks the other, so the result that opens first wins and the later one does
	   // nothing.
	   if(!LFPANEL.activeInHierarchy)
	   {
		   levelno.enabled = false;
        // LEVEL defaults to 1 when unset, so a saved 4 becomes 5, and an unset value becomes 2.
        PlayerPrefs.SetInt("LEVEL",PlayerPrefs.GetInt("LEVEL",1)+1);
	   PE.SetActive(true);

        // DOFade tweens the panel image's alpha to 0.8 over 2 seconds.
        LCPANEL.GetComponent<Image>().DOFade(0.8f,2f);
        LCPANEL.SetActive(true);
	   if(gamemanager.inst.canvas!=null)
	   {
	   gamemanager.inst.canvas.SetActive(false);
       }}
   }
   public void LF()
   {
       Debug.Log("游戏失败");
	   if(!LCPANEL.activeInHierarchy)
	   {
		   levelno.enabled =false;
        LFPANEL.GetComponent<Image>().DOFade(0.8f,2f);
        LFPANEL.SetActive(true);
	   if(gamemanager.inst.canvas!=null)
	   {
	   gamemanager.inst.canvas.SetActive(false);
       }}
   }
   public void next()
   {  CSharpCallAndroid.Instance.ShowNextAd();
   
       // Both the Android next-ad call and the AdManager interstitial are requested before
       // loading.
       ShowInterstitial();
       // LC has already advanced LEVEL: up to 19, loads build index LEVEL, as Play does; beyond, a random index from 3 to 17.
       if(PlayerPrefs.GetInt("LEVEL")<=19)
      { SceneManager.LoadScene(PlayerPrefs.GetInt("LEVEL"));}
      else
      {
          SceneManager.LoadScene(Random.Range(3,18));
      }
   }
   public void RETRY()
   {
       ShowInterstitial();
     SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
       

   }
    private void ShowInterstitial()
     {
		  // The interstitial is skipped when no AdManager instance exists.
		  if (AdManager.instance)
            AdManager.instance.showInterstitial();
     }
    private void CreateSprite()
    {
        Transform mainLight = GameObject.Find("LightRays2D").transform;
        GameObject go = new GameObject("Go");
        go.transform.position = mainLight.position;
        var sr = go.AddComponent<SpriteRenderer>();
        // Random.Range with int bounds excludes the upper bound, so any sprite index can be
        // picked; sprites must not be empty.
        sr.sprite = sprites[Random.Range(0, sprites.Length)];
        go.transform.localScale = new Vector3(2, 2, 2);

        // The original object is disabled after its position is copied, so the sprite takes its
        // place.
        mainLight.gameObject.SetActive(false);
    }
    private void OnBackHomeBtnClick()
    {
        // LoadScene finishes on the next frame, so the ad call below still runs.
        SceneManager.LoadScene("menu");
        CSharpCallAndroid.Instance.ShowMainAd();
    }
    private void OnResetBtnClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        CSharpCallAndroid.Instance.ShowRewardAd();
   }
}
