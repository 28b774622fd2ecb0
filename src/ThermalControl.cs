using UnityEngine;

/// <summary>
/// The enemy's mark for the auto-spotter: shown while the auto-spotter is on, hidden for good once
/// autospotrOff is called as the enemy dies.
/// </summary>
public class ThermalControl : MonoBehaviour {

    public GameObject Marker;
    bool spotterOff;

	void Update () {
        Marker.SetActive(GlobalScripts.AutoSpotr && !spotterOff);
	}

    public void autospotrOff()
    {
        spotterOff = true;
        Marker.SetActive(false);
    }
}
