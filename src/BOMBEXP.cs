/*
 * Handles a bomb. A bomb that touches another bomb explodes after 0.1 s, and the other bomb is
 * removed just after that. A bomb touched by a ball explodes at once, frees every constraint in
 * range and marks the level failed.
 */
using UnityEngine;

public class BOMBEXP : MonoBehaviour
{
    public bool allhit;
    public float radius = 5.0f;
    public float power = 10.0f;
	public float upforce = 1.0f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

      
    }
   public void exploid()
   {
       // The effect prefab EE from UIMANAGER is spawned and removed again after 0.7 s.
       Destroy(Instantiate(UIMANAGER.inst.EE,transform.position,Quaternion.identity),0.7f);
	        Vector3 explosionPosition = transform.position;
     Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius);
     foreach (Collider hit in colliders)
     {
         Rigidbody rb = hit.GetComponent<Rigidbody>();
 
         if (rb != null)
            { rb.AddExplosionForce(power,explosionPosition,radius,upforce, ForceMode.Impulse);
			  // With allhit set, bodies in range lose their constraints, so frozen pieces can also
			  // fly off.
			  if(allhit)
			   {rb.constraints = RigidbodyConstraints.None; }
            }
			
     }
	
   }
   private void OnTriggerEnter(Collider other)
   {
   }
   void OnCollisionEnter(Collision collision)
   {
       if(collision.gameObject.tag=="BOMB")
	    {
		 
		 Invoke("exploid",0.1f);
		  Destroy(collision.gameObject,0.15f);
		  
		
		}
		 if(collision.gameObject.tag=="BALLS")
	    {
		   allhit = true;
		  exploid();
		  UIMANAGER.inst.levelfail = true;

		   Destroy(gameObject);
		}
   }

}
