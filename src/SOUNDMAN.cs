using UnityEngine;

/// <summary>
/// Swaps the sound buttons: soundon hides the on-button and shows the off-button, and soundoff does
/// the reverse, so exactly one stays visible.
/// </summary>
public class SOUNDMAN : MonoBehaviour
{
   public static SOUNDMAN inst;
   public  AudioSource AS;
   public AudioClip aa;
   public GameObject soundonbtn;
   public GameObject soundoffbtn;
    void Awake()
    {
        inst = this;
       
    }
    void Start()
    {
         // AS is read from this object's own AudioSource.
         AS = GetComponent<AudioSource>();
    }
    public void soundon()
   {
       soundonbtn.SetActive(false);
       soundoffbtn.SetActive(true);
   }
   public void soundoff()
   {
       soundonbtn.SetActive(true);
       soundoffbtn.SetActive(false);
   }

}
