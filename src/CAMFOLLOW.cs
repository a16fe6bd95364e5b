/*
 * Moves the camera only vertically. It follows the lowest coloured ball, which gamemanager assigns
 * to target each frame. Once ballfollow is false, it rises to 5 units above the FINISH cup. The x
 * position stays at 0 and z stays at the offset taken in Start.
 */
using UnityEngine;

public class CAMFOLLOW : MonoBehaviour
{
    public static CAMFOLLOW inst;
    public bool ballfollow = true;
      public Transform target;
      public Transform cup;
   [SerializeField]  Vector3 offset;
   [SerializeField] Vector3 cupofset;
    public float speed =1;

    void Awake()
    {
        inst = this;
    }
    void Start()
    {
        Camera.main.fieldOfView = 80;
        offset = transform.position - target.position;

        cup = FindObjectOfType<FINISH>().transform;

    }
     void LateUpdate()
   {
   }
    // Update is called once per frame
    void Update()
    {
       
		if(ballfollow)
		{ 
		     Vector3 pos = target.position+offset;
              // Each frame it covers speed*deltaTime of the remaining gap: with speed 1 at 50 fps,
              // that is 2% per frame, which eases it in.
              Vector3 step = Vector3.Lerp(transform.position,pos, speed*Time.deltaTime);
              transform.position = new Vector3(0,step.y,offset.z);
		}
        else
		{ Vector3 pos = cup.position + new Vector3(0,5,0);
		       Vector3 step = Vector3.Lerp(transform.position,pos,speed*Time.deltaTime);
		       transform.position = new Vector3(0,step.y,offset.z);

		}
		
    }
}
