/*
 * Handles mouse input each frame by raycasting from the cursor. A click on a ROCKET launches it
 * after 0.2 s. Holding the button rotates ROTATOR objects at +40° and ROT2 objects at −60° per
 * second about z.
 */
using UnityEngine;

public class moverocket : MonoBehaviour
{
    private Ray ray;
	private RaycastHit hit;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Balls on the Ignore Raycast layer are skipped by the default mask, so the ray reaches
		// the objects behind them.
		if (Physics.Raycast (ray,out hit)) 
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				if (hit.collider.gameObject.GetComponent<ROCKET> ())
				{hit.collider.gameObject.GetComponent<ROCKET> ().Invoke ("move",0.2f);}
			}
			if(Input.GetMouseButton(0)) 
			{
				if(hit.collider.tag == "ROTATOR")
				{
					// Held for 0.5 s, a ROTATOR turns 40 × 0.5 = 20°.
					hit.collider.transform.Rotate(0f,0f,40*Time.deltaTime);
				}
				if(hit.collider.tag == "ROT2")
				{
					hit.collider.transform.Rotate(0f,0f,-60*Time.deltaTime);
				}
				
			}
		
		} 
    }
}
