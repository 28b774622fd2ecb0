/*
 * Sets RayFlg each frame when any of three forward rays, cast from this object, trns1 and trns2,
 * first hits a collider tagged Player. Each ray lifts its origin by chngPvt along an up vector
 * before casting. All three seen flags are recomputed each frame, so RayFlg shows only the current
 * frame.
 */
using UnityEngine;

public class RayController : MonoBehaviour {

    public float length;
    public float chngPvt;
    public bool RayFlg;
    public Transform trns1;
    public Transform trns2;
    RaycastHit hit,hit1,hit2;
    bool seen, seen2,seen1;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 forward1 = trns1.TransformDirection(Vector3.forward);
        Vector3 forward2 = trns2.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position + transform.up * chngPvt, forward * length, Color.red);
        Debug.DrawRay(trns1.position + transform.up * chngPvt, forward1 * length, Color.red);
        Debug.DrawRay(trns2.position + transform.up * chngPvt, forward2 * length, Color.red);

        // Only the nearest collider counts, so anything standing between the ray and the player
        // blocks detection; length scales the direction but puts no limit on how far the ray
        // reaches.
        if (Physics.Raycast(transform.position + transform.up * chngPvt, forward * length, out hit))
        {
            if (hit.collider.CompareTag("Player"))
                seen = true;
            else
                seen = false;
        }

        else
       {
        seen = false;
       }
        if (Physics.Raycast(trns2.position + trns2.up * chngPvt, forward2 * length, out hit2))
        {
            if (hit2.collider.CompareTag("Player"))
                seen2 = true;
            else
                seen2 = false;
        }

        else
        {
         seen2 = false;
        }
        if (Physics.Raycast(trns1.position + trns1.up * chngPvt, forward1 * length, out hit1))
        {
            if (hit1.collider.CompareTag("Player"))
                seen1 = true;
            else
                seen1 = false;
        }

        else
        {
            seen1 = false;
        }

        // A single ray seeing the player is enough, e.g. seen1 true with the other two false still
        // sets RayFlg.
        if (seen || seen2 || seen1)
            RayFlg = true;
        else
            RayFlg = false;
      
     
    }
  
}
