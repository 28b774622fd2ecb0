using UnityEngine;

/// <summary>
/// The player's weapon. Its firing is not in these files; the other scripts switch it on and off
/// through enabled and share the flags below with it.
/// </summary>
public class Gun : MonoBehaviour {

    // CollisionController clears it once the last enemy is down.
    public static bool Zooming;
    // PlayerRayController sets it on the first detection of the last target and clears it on a miss.
    public static bool SlowDetectionBullet;
    // PlayerRayController sets it while the sight is on an enemy.
    public bool checkShoot;
}
