/*
 * Turns off the first four Guns at start and turns on the one chosen by Selectmanage.count.
 */
using UnityEngine;

public class PlayerCntrlr : MonoBehaviour {

    public GameObject[] Guns;

	void Start () {

        for (int i = 0; i < 4; i++)
        {
            Guns[i].SetActive(false);
        }
        Guns[Selectmanage.count].SetActive(true);
	
	}
	
	
	void Update () {
	
	}
}
