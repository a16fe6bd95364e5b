/*
 * Holds shared level state. It finds every UNBALLS object in Awake and gives each a physics
 * material in Start, optionally with a random size. It keeps the list of coloured balls that BALL
 * fills, and FINISH increments the scored count myvalue. Each frame it points the camera at the
 * lowest coloured ball.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class gamemanager : MonoBehaviour
{
    public Color[] colors;
    public static gamemanager inst;
   
    public int totalball = 10;
    public List<GameObject> balls = new List<GameObject>();
    public List<GameObject> colrdballs = new List<GameObject>();
   public int myvalue;
   public GameObject PE;
   public GameObject canvas;
   public bool changesize;
   public int reqballs;
   float j;
     void Awake()
    { inst = this;
        GameObject[] unballs = GameObject.FindGameObjectsWithTag("UNBALLS");
        foreach(GameObject unball in unballs)
        {
            balls.Add(unball);
        }
    }
    int i;
    void Start()
    {
        for (int i = 0; i < balls.Count; i++)
        {
            // This reads UIMANAGER.inst, which is set in UIMANAGER.Start, so that Start must
            // already have run.
            balls[i].GetComponent<SphereCollider>().material =UIMANAGER.inst.physicss;
        }
       totalball = balls.Count;
        if(changesize)
        {for (int i = 0; i < balls.Count; i++)
        {j = UnityEngine.Random.Range(0.12f,0.22f);
            
            balls[i].transform.localScale = new Vector3(j,j,j);
        }}
    }

    // Update is called once per frame
    void Update()
    {colrdballs = colrdballs.OrderBy(go=>go.transform.position.y).ToList();
     if(CAMFOLLOW.inst)
      {if(colrdballs.Count > 0 && colrdballs[0] != null)
        {
               // After sorting by ascending y, index 0 is the lowest ball, so the camera tracks
               // the ball that has fallen furthest.
               CAMFOLLOW.inst.target = colrdballs[0].transform; 
        

    }} 
    
        
    }
}
