/*
 * Cluster of balls that starts as a single coloured sphere. When it hits another GROUP, it hides
 * its mesh and collider and releases its children as dynamic bodies. When a ball hits it, it
 * becomes dynamic itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class GROUP : MonoBehaviour
{
    public List<GameObject> ball = new List<GameObject>();
    void Awake()
    {
        
        // GetComponentInChildren<Transform> returns this object's own Transform, and enumerating a
        // Transform yields its direct children, so only the first level of children is gathered.
        foreach (Transform f in gameObject.GetComponentInChildren<Transform>())
        {
            ball.Add(f.gameObject);
        }
    }
    void Start()
    {
        GetComponent<MeshRenderer>().material.color = gamemanager.inst.colors[UnityEngine.Random.Range(0,gamemanager.inst.colors.Length)];
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    void OnCollisionEnter(Collision collision)
	{
      if(collision.gameObject.tag =="GROUP")
	  { GetComponent<MeshRenderer>().enabled = false;
	    GetComponent<SphereCollider>().enabled = false;
        for (int i = 0; i < ball.Count; i++)
        {
            ball[i].SetActive(true);
            // Children must already sit at the cluster's position, because they are only activated
            // and unfrozen, never moved.
            ball[i].GetComponent<Rigidbody>().isKinematic = false;
		    
        }
	  }
	  if(collision.gameObject.tag=="BALLS")
	  {
		  GetComponent<Rigidbody>().isKinematic = false;
            // The check avoids adding a second BALL, whose Awake would add another trigger sphere.
            if(collision.gameObject.GetComponent<BALL>()==null)
            collision.gameObject.AddComponent<BALL>();
            collision.gameObject.tag="BALLS";
	  }
	}
}
