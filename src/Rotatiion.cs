/*
 * Spins the object about one local axis each frame, with the speed set from GlobalScripts.SlOWEnv.
 */
using UnityEngine;

public class Rotatiion : MonoBehaviour {

    public bool rotateX;
    public bool rotateY;
    public bool rotateZ;
    
    public float speed=1;
	// Use this for initialization
	void Start () {
      

	}
	
	// Update is called once per frame
	void Update () {

        // Speed is overwritten every frame, so the inspector value never takes effect: 5 normally,
        // 1.5 while slowed.
        if (GlobalScripts.SlOWEnv == false)
            speed = 5f;
        else
            speed = 1.5f;
        // Only one axis turns, with X taking priority over Y and Y over Z; the step is in degrees
        // per frame, so it depends on the frame rate.
        if (rotateX)
        {
            transform.Rotate(speed, 0, 0);

        }

        else if (rotateY)
        {
            transform.Rotate(0, speed, 0);
        }

        else if(rotateZ)
        {
            transform.Rotate(0, 0, speed);
        }
      
	
	}
}
