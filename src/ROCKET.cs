using UnityEngine;

/// <summary>
/// Once move is called, the rocket slides along its local left axis at 10 units per second.
/// </summary>
public class ROCKET : MonoBehaviour
{public bool ismoved;
	Rigidbody rb;
	private ROCKET RC;
	private Ray ray;
	private RaycastHit hit;
    void Start()
    {rb = GetComponent<Rigidbody>();
        
    }

    // Update is called once per frame
    void Update()
    {
		if (ismoved) {
			// Translate defaults to the object's own space, so a rotated rocket moves along its
			// rotated left axis.
			transform.Translate(Vector3.left*10*Time.deltaTime);
		}
		
    }
	public void move()
	{ismoved = true; 
	}
}
