using UnityEngine;

/// <summary>
/// The gun selection before the mission (scene 0, not in these files). count is the chosen gun,
/// 0 to 3; PlayerCntrlr shows that one.
/// </summary>
public class Selectmanage : MonoBehaviour {

    public static int count;
}
