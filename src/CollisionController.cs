/*
 * Reacts to a bullet hitting one of an enemy's hit zones, and ends the level when that enemy is
 * the last remaining target. On contact with a collider named "bullet_hd" while LevelTargetCount
 * is 1, it slows time and stops the parent enemy's turret and animation logic. It then plays the
 * enemy's death clip, reports and counts the zone that was hit, and hides the bullet.
 * WaitForBullet then clears the hit text, restores the player's two cameras, destroys the enemy
 * and sets the success flag. Its waits use scaled time, so at a time scale of 0.3 they last longer
 * in real time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CollisionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The zone name checked below is this object's own name, and the enemy's components live on
	/// its parent. Hits while more than one target remains are only logged.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		Debug.Log (col.collider.name);
		if (col.collider.name=="bullet_hd" && GlobalScripts.LevelTargetCount == 1) {
			Time.timeScale = 0.2f;
			StopAllCoroutines();
			// Disabling RotateTurret stops its Update from aiming and counting down to shots.
			// StopAllCoroutines cancels any shot sequence already under way, which would otherwise
			// keep crossfading clips over the death clip.
			if(this.transform.parent.gameObject.GetComponent<RotateTurret>()!=null){
				this.transform.parent.gameObject.GetComponent<RotateTurret>().enabled = false;
				this.transform.parent.gameObject.GetComponent<RotateTurret>().StopAllCoroutines();
			}
			this.transform.parent.gameObject.GetComponent<Animation>().Stop();
			this.transform.parent.gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
			Debug.Log (col.collider.name);
			Time.timeScale = 0.2f;
			this.transform.parent.gameObject.GetComponent<CharterScript>().enabled = false;
			this.transform.parent.gameObject.GetComponent<ThermalControl>().autospotrOff();
			this.transform.parent.gameObject.GetComponent<Animation>().CrossFade("death",1f,PlayMode.StopAll);
			// This is the scale left in effect, because it replaces the two earlier assignments of
			// 0.2.
			Time.timeScale = 0.3f;
			
			
			// A zone with any other name changes neither the hit text nor any counter.
			if(this.transform.gameObject.name.Equals("Body")){
				
				GameObject.Find("GameUIManager").GetComponent<GameUI>().HitInfo.text = "Body shot";
				GlobalScripts.BodyShootCount++;
			}else if(this.transform.gameObject.name.Equals("Leg")){
				GameObject.Find("GameUIManager").GetComponent<GameUI>().HitInfo.text = "Leg shot";
				GlobalScripts.LegsShootCount++;
			}else if(this.transform.gameObject.name.Equals("Head")){
				GameObject.Find("GameUIManager").GetComponent<GameUI>().HitInfo.text = "Head shot";
				GlobalScripts.HeadShootCount++;
			}
			
			// Hiding the bullet keeps it from registering a second hit on another zone.
			col.collider.gameObject.SetActive(false);
			
			StartCoroutine(WaitForBullet());
		}
	}


	IEnumerator WaitForBullet()
	{
		// The count drops from 1 to 0 at once, so any later hit fails the check above.
		GlobalScripts.LevelTargetCount--;
		yield return new WaitForSeconds(1);
		GameObject.Find("GameUIManager").GetComponent<GameUI>().HitInfo.text = string.Empty;
		
		yield return new WaitForSeconds(1);
		
		transform.parent.GetChild(3).GetChild(0).gameObject.SetActive(false);
		
		yield return new WaitForSeconds(8);
		
		GameObject.Find("Player").transform.GetChild(0).GetChild(0).gameObject.GetComponent<Camera>().enabled = true;
		GameObject.Find("Player").transform.GetChild(0).GetChild(1).gameObject.GetComponent<Camera>().enabled = true;
		
		// Destroy takes effect at the end of the frame, so the two assignments below still run.
		Destroy(transform.parent.gameObject);
		
		Gun.Zooming = false;
		
		GlobalScripts.Levelsuccesflag = true;
	}
}
