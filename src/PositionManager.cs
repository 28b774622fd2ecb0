/*
 * Turns on RangerJoystick when the scene starts; the other members do nothing beyond that.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;


public class PositionManager : MonoBehaviour {


    public GameObject Ranger;
    public GameObject RangerJoystick;
    void Awake()
    {
        
    }
	// Use this for initialization
	void Start () {
        RangerJoystick.gameObject.SetActive(true);
	}
	
    /// <summary>
    /// Yields a single WaitForSeconds(t) and then ends without doing anything more.
    /// </summary>
    private IEnumerator WaitFun(float t)
    {
        yield return new WaitForSeconds(t);
    }

	void Update () {
       
    }
}
