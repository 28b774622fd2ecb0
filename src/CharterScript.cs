using UnityEngine;

/// <summary>
/// The enemy's character script. RotateTurret keeps it disabled and CollisionController disables
/// it as the enemy dies; nothing else of it is used.
/// </summary>
public class CharterScript : MonoBehaviour {
}
