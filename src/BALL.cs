/*
 * Turns an object into an active, coloured ball. Its added trigger sphere converts any UNBALLS
 * object it touches, so the effect spreads from ball to ball. Active balls join
 * gamemanager.colrdballs and leave it on a spike; the level fails once that list is empty.
 * Touching a BOMB sets it off and flags failure.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
public class BALL : MonoBehaviour
{

	
	private Rigidbody RB;
	SphereCollider newcol;

	int k;
    void Awake()
	{
		// A trigger sphere of radius 0.7 sits beside the ball's own collider, so conversion
		// happens on near contact rather than only on impact.
		newcol = gameObject.AddComponent<SphereCollider>();
		newcol.isTrigger = true;
		newcol.radius = 0.7f;
		RB = GetComponent<Rigidbody>();
		tag = "BALLS";

		// Layer 2 is Unity's Ignore Raycast layer, so moverocket's mouse raycasts pass through
		// balls.
		gameObject.layer = 2;
	}
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<MeshRenderer>().material.color = gamemanager.inst.colors[UnityEngine.Random.Range(0,gamemanager.inst.colors.Length)];
       gamemanager.inst.colrdballs.Add(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }
	void OnCollisionEnter(Collision other)
	{
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="UNBALLS")
		{
			if(other.GetComponent<Rigidbody>()!=null)
			{		other.GetComponent<Rigidbody>().isKinematic = false;}
				other.gameObject.AddComponent<BALL>();
				other.gameObject.tag="BALLS";
		}
		if(other.gameObject.tag == "spike")
		{  
			if(gamemanager.inst.colrdballs.Contains(this.gameObject))
			{
				gamemanager.inst.colrdballs.Remove(this.gameObject);
				
			}
		   

		    Destroy(this.gameObject,0);
				// k stops a second failure report if this ball enters another spike before Destroy
				// takes effect at frame end.
				if(gamemanager.inst.colrdballs.Count==0&&k==0)
		     {
			   UIMANAGER.inst.LF();
			   CAMFOLLOW.inst.ballfollow = false;
			   k++;
		     }
			
		}
		if(other.tag =="BOMB")
		{

			  other.GetComponent<BOMBEXP>().allhit = true;
			  other.GetComponent<BOMBEXP>().exploid();
			  UIMANAGER.inst.levelfail = true;
			  Destroy(other.gameObject,0);

		
		}
		
		
	
	}
}
