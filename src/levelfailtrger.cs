using UnityEngine;

public class levelfailtrger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag =="BALLS"||other.tag =="UNBALLS")
		{
			// Invoking on UIMANAGER lets LF fire 0.3 s later even though this object is destroyed
			// at once. Destroying it stops repeat triggers.
			UIMANAGER.inst.Invoke("LF",0.3f);
			Destroy(this.gameObject);
		}
     
    }
}
