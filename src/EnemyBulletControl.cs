/*
 * Flies an enemy bullet toward the spot where the player stood when it spawned, not toward the
 * player's later position. After a half-second delay, a forward raycast that hits a Player-tagged
 * collider spawns one blood effect. On collision with the player, the bullet subtracts a
 * level-dependent amount from the shared player value. Every bullet is destroyed on its first
 * collision or after ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyBulletControl : MonoBehaviour
{
    public float speed;
    public GameObject Blood;
    Vector3 point;
    /// <summary>
    /// Set once in Start and never refreshed, so a moving player can sidestep the bullet.
    /// </summary>
    Vector3 EnemyPos;
    public float chngPvt;
    public float length;
    public float DecayDuration;
    RaycastHit hit1;
    bool bloodShown=false,rayReady=false;
    private void Awake()
    {
        // Awake runs before Start, so from level index 5 up this replaces any inspector speed.
        if(GlobalScripts.CurrLevelIndex >= 5)
        {
            speed = 80;
        }
    }

    void Start()
    {
        EnemyPos = GameObject.Find("Player").transform.position;
        Destroy(gameObject,10.0f);
        StartCoroutine(WaitForRay());
    }
    private void FixedUpdate()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // MoveTowards stops exactly at EnemyPos without overshooting. After that the bullet sits
        // there until a collision or the ten-second timeout.
        transform.position = Vector3.MoveTowards(transform.position, EnemyPos, speed * Time.deltaTime);
        // Using the bullet's own y keeps LookAt to a pure yaw, so the bullet never pitches.
        Vector3 LookAtPoint = new Vector3(EnemyPos.x, transform.position.y, EnemyPos.z);
        transform.LookAt(LookAtPoint);
       
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position + transform.up * chngPvt, fwd * length, Color.yellow);

        // The ray starts chngPvt units along the bullet's up axis and reaches length units
        // forward.
        if (Physics.Raycast(transform.position + transform.up * chngPvt, fwd, out hit1, length))
        {
            // Hits during the first 0.5 seconds, before WaitForRay finishes, are ignored.
            if(rayReady)
            {
                Debug.Log("CHK tag " + hit1.collider.tag);
                // bloodShown limits the blood effect to one per bullet.
                if (hit1.collider.CompareTag("Player") && bloodShown == false)
                {
                    bloodShown = true;
                    GameObject bloodEffect = (GameObject)Instantiate(Blood, hit1.point, Quaternion.identity);
                    // Tilts the effect downward, for example forward (0,0,1) becomes (0,-0.6,1).
                    bloodEffect.transform.forward = transform.forward - Vector3.up * 0.6f;
                    Destroy(bloodEffect, DecayDuration);
                }
            }
        }
        Debug.Log("Time Scale "+ Time.timeScale);
    }

    private void OnDestroy()
    {
        
    }
    IEnumerator WaitForRay()
    {
        yield return new WaitForSeconds(0.5f);
        rayReady = true;
    }
    void OnCollisionEnter(Collision col)
    {
        
        Debug.Log(col.collider.name);
        if (col.collider.CompareTag("Player"))
        {
            // Level 4 removes 15, levels 7, 8 and unlisted levels remove 5, level 9 removes 4, and
            // levels 2, 3, 5 and 6 remove 10.
            if (GlobalScripts.CurrLevelIndex == 3)
            {
                GlobalScripts.damage_player -= 10f;
            }
            else if(GlobalScripts.CurrLevelIndex==4)
            {
                GlobalScripts.damage_player -= 15f;
            }
            else if (GlobalScripts.CurrLevelIndex == 5)
            {
                GlobalScripts.damage_player -= 10f;
            }
            else if (GlobalScripts.CurrLevelIndex == 2)
            {
                GlobalScripts.damage_player -= 10f;
            }
            else if (GlobalScripts.CurrLevelIndex == 6)
            {
                GlobalScripts.damage_player -= 10f;
            }
            else if (GlobalScripts.CurrLevelIndex == 7)
            {
                GlobalScripts.damage_player -= 5f;
            }
            else if (GlobalScripts.CurrLevelIndex == 8)
            {
                GlobalScripts.damage_player -= 5f;
            }
            else if (GlobalScripts.CurrLevelIndex == 9)
            {
                GlobalScripts.damage_player -= 4f;
            }
            else
            {
                GlobalScripts.damage_player -= 5f;
            }
            GetComponent<Rigidbody>().isKinematic = true;
            transform.GetChild(1).gameObject.SetActive(false);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            speed = 0;
            Destroy(gameObject);
        }
        // This runs for any collision, so the bullet is removed even when it hits something other
        // than the player.
        Destroy(gameObject);
    }
}
