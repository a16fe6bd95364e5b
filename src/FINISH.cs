/*
 * Cup that counts scored balls. Each BALLS object entering it is untagged so it counts once, and
 * it switches the camera to the cup. It updates the "scored/required" label, and at reqballs it
 * calls UIMANAGER.LC once, guarded by k.
 */
using UnityEngine;

public class FINISH : MonoBehaviour
{
    public GameObject liq;
    [SerializeField]int totalballs;
    public Renderer rend;
    public Material mm;
    public TextMesh tm;
    int j;
    int k;
    // Start is called before the first frame update
    void Start()
    {
       tm.text = 0+"/"+gamemanager.inst.reqballs;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
   void OnTriggerEnter(Collider other)
   {
       if(other.tag=="BALLS")
	   {   FindObjectOfType<CAMFOLLOW>().ballfollow= false;
		   other.tag="Untagged";
           other.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		   gamemanager.inst.myvalue++;
		   
		   tm.text = gamemanager.inst.myvalue+"/"+gamemanager.inst.reqballs;
		    
           // With reqballs 10, the tenth ball triggers success, and k blocks any later call.
           if(gamemanager.inst.myvalue>=gamemanager.inst.reqballs&&k==0)
		   {
			UIMANAGER.inst.LC();
			k++;
		   }
		   
	   }
	   if(other.tag=="UNBALLS")
	   {j++;
		   // j counts UNBALLS entries and from the third one only prints a log line.
		   if(j>2)
		   {
			   print("ss");
		   }
	   }
   }
   
  
}
