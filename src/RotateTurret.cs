/*
 * Runs one enemy's behaviour: turning to face the player, exposing its hit zones while it fires,
 * and shooting on a timer. Start finds the player if none is assigned, disables CharterScript and
 * calls Level03Controller. That method chooses enemyValue and a starting clip from the GameObject
 * name and level, and hands levels 3 to 9 to Level04Controller. Update turns the enemy toward the
 * player and counts shootDuration down. When the countdown expires, animationComplete stops it,
 * EnemyShoot starts a coroutine, and that coroutine clears the flag at its end to restart the
 * cycle. Update also sets the shared enemyLastBullet flag once damage falls to a level-dependent
 * threshold, which changes the next bullet spawned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class RotateTurret : MonoBehaviour {
   public Transform player;
   /// <summary>
   /// Seconds between shots. Update counts it down and resets it from InitailshootDuration.
   /// </summary>
   public float shootDuration;
    public GameObject EnemyBulletPrefeb;
    public GameObject EnemyBulletDefault;

    public GameObject BulletPos;
    Vector3 deltaPos;
	/// <summary>
	/// 1 marks a standing enemy that aims and fires, and 2 marks one that rises from sitting to
	/// fire. If no name branch matches, it stays 0, EnemyShoot starts nothing, and
	/// animationComplete stays true, so the countdown halts.
	/// </summary>
	int enemyValue;
	/// <summary>
	/// Captured in Awake, before any Update can reduce shootDuration.
	/// </summary>
	float InitailshootDuration;
	/// <summary>
	/// True while a shot sequence is running, which pauses the countdown in Update.
	/// </summary>
	bool animationComplete;
    /// <summary>
    /// A per-instance guard, so each enemy sets the shared last-bullet flag at most once.
    /// </summary>
    bool lastBullet;
	// Use this for initialization
	void Awake(){
		InitailshootDuration=shootDuration;
		Debug.Log("Awake");
	}
	
    
	/// <summary>
	/// Levels 0 to 2 are handled here. Enemy1 and Enemy4 stand and reload, then aim. Enemy2, Enemy3
	/// and Enemy5 sit.
	/// </summary>
	public void Level03Controller(){
        if (GlobalScripts.CurrLevelIndex == 3 || GlobalScripts.CurrLevelIndex == 4 || GlobalScripts.CurrLevelIndex == 5 || GlobalScripts.CurrLevelIndex == 6 || GlobalScripts.CurrLevelIndex == 7 || GlobalScripts.CurrLevelIndex == 8 || GlobalScripts.CurrLevelIndex == 9)
        {
            Level04Controller();
            return;
        }
		if(this.transform.gameObject.name.Equals("Enemy1"))
		{
			enemyValue=1;
            this.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
            StartCoroutine(waitEnemyReload());
		}
		else if(this.transform.gameObject.name.Equals("Enemy2"))
		{
            enemyValue = 2;
			this.gameObject.GetComponent<Animation>().CrossFade("sit",1f,PlayMode.StopAll);
		}
		else if(this.transform.gameObject.name.Equals("Enemy3"))
		{
            enemyValue = 2;
            this.gameObject.GetComponent<Animation>().CrossFade("sit", 1f, PlayMode.StopAll);
		}
		else if(this.transform.gameObject.name.Equals("Enemy4"))
		{
			enemyValue=1;
            StartCoroutine(waitEnemyReload());
            this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
		}
		else if(this.transform.gameObject.name.Equals("Enemy5"))
		{
			enemyValue = 2;
			this.gameObject.GetComponent<Animation>().CrossFade("sit",1f,PlayMode.StopAll);
		}
	}
    /// <summary>
    /// Maps names to roles on levels 3 to 9. On levels 6 to 8, Enemy2 stands in reloadStand instead
    /// of sitting. Enemy1 is a standing shooter only on level 8.
    /// </summary>
    public void Level04Controller()
    {
        if (this.transform.gameObject.name.Equals("Enemy6"))
        {
            enemyValue = 1;
            this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
            StartCoroutine(waitEnemyReload());
        }
        else if (this.transform.gameObject.name.Equals("Enemy2"))
        {
            enemyValue = 2;
            if (GlobalScripts.CurrLevelIndex != 6 && GlobalScripts.CurrLevelIndex != 7 && GlobalScripts.CurrLevelIndex != 8)
            {
                this.gameObject.GetComponent<Animation>().CrossFade("sit", 1f, PlayMode.StopAll);
            }
            else
            {
                this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
            }
        }
        else if (this.transform.gameObject.name.Equals("Enemy3"))
        {
            enemyValue = 2;
            this.gameObject.GetComponent<Animation>().CrossFade("sit", 1f, PlayMode.StopAll);
        }
        else if (this.transform.gameObject.name.Equals("Enemy5"))
        {
            enemyValue = 1;
            StartCoroutine(waitEnemyReload());
            this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
        }
        else if (this.transform.gameObject.name.Equals("Enemy4"))
        {
            enemyValue = 2;
            this.gameObject.GetComponent<Animation>().CrossFade("sit", 1f, PlayMode.StopAll);
        }
        else if (this.transform.gameObject.name.Equals("Enemy1"))
        {
            if (GlobalScripts.CurrLevelIndex == 8)
            {
                enemyValue = 1;
                this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
                StartCoroutine(waitEnemyReload());
            }
            else
            {
                enemyValue = 2;
                this.gameObject.GetComponent<Animation>().CrossFade("sit", 1f, PlayMode.StopAll);
            }
        }
    }
	/// <summary>
	/// While enemyLastBullet is set and damage_player is not negative, this call clears the shared
	/// flag and hides the control panel. It then spawns the special prefab with the muzzle's
	/// rotation. Every other call spawns the default bullet with no rotation.
	/// </summary>
	void BulletInstaniate()
	{
        if (GlobalScripts.enemyLastBullet == true && GlobalScripts.damage_player >= 0)
        {
            GlobalScripts.enemyLastBullet = false;
            GameObject.Find("Canvas/Control Panel").SetActive(false);
            Instantiate(EnemyBulletPrefeb, BulletPos.transform.position, BulletPos.transform.rotation);
        }
        else
        {
            Instantiate(EnemyBulletDefault, BulletPos.transform.position, Quaternion.identity);
        }

	}
	
	/// <summary>
	/// With all three zone colliders off, bullets cannot register a hit on this enemy while it is
	/// in cover.
	/// </summary>
	void HideCollider(){
        this.transform.FindChild("Body").GetComponent<BoxCollider>().enabled = false;
        this.transform.FindChild("Head").GetComponent<BoxCollider>().enabled = false;
        this.transform.FindChild("Leg").GetComponent<BoxCollider>().enabled = false;
	}
	void ShowCollider(){
        // On level 4 only the head collider is enabled, and Body and Leg are left in whatever
        // state they were in.
        if (GlobalScripts.CurrLevelIndex == 4) // special forces lvl - body cover
        {
            this.transform.FindChild("Head").GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            this.transform.FindChild("Body").GetComponent<BoxCollider>().enabled = true;
            this.transform.FindChild("Head").GetComponent<BoxCollider>().enabled = true;
            this.transform.FindChild("Leg").GetComponent<BoxCollider>().enabled = true;
        }
	}

	/// <summary>
	/// A value 2 enemy starts its shoot clip at once, while it stands up, whereas a value 1 enemy's
	/// coroutine handles its own timing.
	/// </summary>
	void EnemyShoot(){
            if (enemyValue == 1)
            {
                StartCoroutine(waitEnemyForShootEnemyValue1());
            }
            else if (enemyValue == 2)
            {
                Debug.Log("2");

                this.gameObject.GetComponent<Animation>().CrossFade("shoot", 1f, PlayMode.StopAll);
                StartCoroutine(waitEnemyForShootEnemyValue2());
            }
	}
	
	/// <summary>
	/// On levels 0 to 4, the enemy waits one reloadStand clip length and then switches to Aiming.
	/// On levels 5 to 9 it does nothing, so the enemy stays in reloadStand.
	/// </summary>
	IEnumerator waitEnemyReload(){
        if (GlobalScripts.CurrLevelIndex != 5 && GlobalScripts.CurrLevelIndex != 6 && GlobalScripts.CurrLevelIndex != 7 && GlobalScripts.CurrLevelIndex != 8 && GlobalScripts.CurrLevelIndex != 9)
        {
            yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["reloadStand"].length);
            this.gameObject.GetComponent<Animation>().CrossFade("Aiming", 1f, PlayMode.StopAll);
        }
	}
	
	/// <summary>
	/// The waits scale with clip length. For example, a 0.5 s shoot clip gives a 1 s wait before
	/// colliders open and the bullet spawns. The shot is held for 4 s on levels 3 and 4 and 2 s
	/// elsewhere, followed by two reloadStand lengths. The enemy then sits again on levels 0 to 5,
	/// or stays in reloadStand on levels 6 to 9, and in both cases its colliders are hidden.
	/// </summary>
	IEnumerator waitEnemyForShootEnemyValue2(){
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["shoot"].length*2);
		ShowCollider();
		BulletInstaniate();
		this.gameObject.GetComponent<Animation>().CrossFade("shoot",1f,PlayMode.StopAll);
        if (GlobalScripts.CurrLevelIndex == 3 || GlobalScripts.CurrLevelIndex == 4)
        {
            yield return new WaitForSeconds(4f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
		this.gameObject.GetComponent<Animation>().CrossFade("reloadStand",1f,PlayMode.StopAll);
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["reloadStand"].length*2);

        if (GlobalScripts.CurrLevelIndex != 6 && GlobalScripts.CurrLevelIndex != 7 && GlobalScripts.CurrLevelIndex != 8 && GlobalScripts.CurrLevelIndex != 9)
        {
            this.gameObject.GetComponent<Animation>().CrossFade("sit", 1f, PlayMode.StopAll);
        }
        else
        {
            this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
        }
        Debug.Log("2");
		HideCollider();
		animationComplete=false;
	}
	
	/// <summary>
	/// On levels 5 to 9 the aiming wait is skipped, so the bullet spawns as soon as the countdown
	/// ends. Colliders are shown here but never hidden again, and Aiming is restored only on levels
	/// 0 to 4.
	/// </summary>
	IEnumerator waitEnemyForShootEnemyValue1(){

        if (GlobalScripts.CurrLevelIndex != 5 && GlobalScripts.CurrLevelIndex != 6 && GlobalScripts.CurrLevelIndex != 7 && GlobalScripts.CurrLevelIndex != 8 && GlobalScripts.CurrLevelIndex != 9)
        {
            yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["Aiming"].length * 2);
        }
		ShowCollider();
		BulletInstaniate();
		this.gameObject.GetComponent<Animation>().CrossFade("shoot",1f,PlayMode.StopAll);
        if (GlobalScripts.CurrLevelIndex == 3 || GlobalScripts.CurrLevelIndex == 4)
        {
            yield return new WaitForSeconds(4f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
        this.gameObject.GetComponent<Animation>().CrossFade("reloadStand", 1f, PlayMode.StopAll);
        yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["reloadStand"].length * 2);

        if (GlobalScripts.CurrLevelIndex != 5 && GlobalScripts.CurrLevelIndex != 6 && GlobalScripts.CurrLevelIndex != 7 && GlobalScripts.CurrLevelIndex != 8 && GlobalScripts.CurrLevelIndex != 9)
        {
            this.gameObject.GetComponent<Animation>().CrossFade("Aiming", 1f, PlayMode.StopAll);
        }
		animationComplete=false;
	}

   void Start () {

	   
      if (player == null)
      {
         player = GameObject.Find("Player").transform;
      }
      
            // CharterScript stays off at the start, and CollisionController also turns it off when
            // this enemy dies.
            this.GetComponent<CharterScript>().enabled = false;
            Level03Controller();
   }
   void Update () {
        
	if (player == null)
         return;
            // The thresholds are 5 on levels 7 and 8, 4 on level 9, 10 on levels 2, 3, 5 and 6,
            // and 15 on level 4. Levels 0 and 1 never set the flag. For example, on level 4 a
            // damage_player of 15 sets it, and lastBullet blocks any repeat from this enemy.
            if (GlobalScripts.damage_player <= 5 && !lastBullet && (GlobalScripts.CurrLevelIndex == 8 || GlobalScripts.CurrLevelIndex == 7))
            {
                    lastBullet = true;
                    GlobalScripts.enemyLastBullet = true;
            }
            else if (GlobalScripts.damage_player <= 4 && !lastBullet && GlobalScripts.CurrLevelIndex == 9)
            {
                    lastBullet = true;
                    GlobalScripts.enemyLastBullet = true;
            }
            else if (GlobalScripts.damage_player <= 10 && !lastBullet && (GlobalScripts.CurrLevelIndex == 2 || GlobalScripts.CurrLevelIndex == 3 || GlobalScripts.CurrLevelIndex == 5 || GlobalScripts.CurrLevelIndex == 6))
            {
                    lastBullet = true;
                    GlobalScripts.enemyLastBullet = true;
            }
            else if (GlobalScripts.damage_player <= 15 && !lastBullet && GlobalScripts.CurrLevelIndex == 4)
            {
                    lastBullet = true;
                    GlobalScripts.enemyLastBullet = true;
            }

            deltaPos = player.position - transform.position;
            // Removing the vertical component turns the enemy only about its up axis, so it never
            // tilts toward a player above or below it.
            deltaPos = new Vector3(deltaPos.x, 0, deltaPos.z);
            Quaternion r = Quaternion.LookRotation(deltaPos, transform.up);
            // Slerp covers a fraction deltaTime × 8 of the remaining angle each frame. At 60 fps
            // that is about 0.13, so the turn eases in rather than snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, r, Time.deltaTime * 8);

            // A time scale of 0 freezes the countdown. Because scaled deltaTime is used, slow
            // motion also slows shots. For example, a shootDuration of 3 fires after 3 scaled
            // seconds, and the reset value then waits until the coroutine clears
            // animationComplete.
            if (Time.timeScale != 0f && animationComplete == false)
            {
                shootDuration -= Time.deltaTime;
                if (shootDuration <= 0)
                {
                    animationComplete = true;
                    shootDuration = InitailshootDuration;
                    EnemyShoot();
                }
            }
   }
}
