/*
 * Moves the player between two cover points when the on-screen left and right buttons are pressed,
 * and shows a blood overlay whenever GlobalScripts reports an enemy hit. Start picks which pair of
 * target transforms and which speed to use from the current level index. A button press sets
 * Target, turns off the FPS controllers and starts a run animation. Move then steers toward Target
 * every frame until it is within 0.5 units, and then restores idle and control.
 */
using UnityEngine;

public class PlayerMotion : MonoBehaviour {

    public Transform leftTarget;
    public Transform leftTarget1;
    public Transform leftTarget2;
    public Transform rightTerget;
    public Transform rightTerget1;
    public Transform rightTerget2;
    public GameObject lftBtn;
    public GameObject rgtBtn;
    public GameObject blood;
    public float speed=8f;
	// Use this for initialization
	void Start () {
        // Odd levels, e.g. index 3, use the first alternate pair and speed 25; index 4 or 8 use
        // the second pair; other even indices keep the inspector targets and speed.
        if (GlobalScripts.CurrLevelIndex % 2 != 0)
        {
            leftTarget = leftTarget1;
            rightTerget = rightTerget1;
            speed = 25f;
            Debug.Log(GlobalScripts.CurrLevelIndex+1);
            GameObject.Find("FPSCamera").GetComponent<Camera>().farClipPlane = 1500;

        }
        else if(GlobalScripts.CurrLevelIndex==4 || GlobalScripts.CurrLevelIndex==8)
        {
            leftTarget = leftTarget2;
            rightTerget = rightTerget2;
        }
	}

    private Transform Target;
    public float turn;
    private bool coverMoving;
    private Vector3 deltaPos;
	// Update is called once per frame
	void Update () {

        // EnemyHit is cleared right after it is handled, so each hit costs 2 from damage_player
        // once and not every frame.
        if (GlobalScripts.EnemyHit)
        {
            blood.SetActive(true);
            Invoke("BloodDestroy", 1.5f);
            GlobalScripts.damage_player -= 2;
            GlobalScripts.EnemyHit = false;
        }
            Move();
	}

    private void BloodDestroy()
    {
        blood.SetActive(false);
    }

    private void Move()
    {
        // coverMoving is set by either button and means a cover move is in progress.
        if (!coverMoving)
            return;

            // Rotation is eased with Slerp scaled by turn, while position moves at a constant
            // speed units per second.
            deltaPos = Target.position - transform.position;
            Quaternion rot = Quaternion.LookRotation(deltaPos, transform.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * turn);
            

            transform.position = Vector3.MoveTowards(transform.position, Target.position, speed * Time.deltaTime);
        // Arrival within 0.5 units ends the move and hands control back to the FPS scripts that
        // the button handlers turned off.
        if (Vector3.Distance(Target.position, transform.position) < 0.5f)
        {
            coverMoving = false;
            GameObject.FindWithTag("Man").GetComponent<Animation>().Play("idle");
            GetComponent<FPSController>().enabled = true;
            GetComponent<FPSInputController>().enabled = true;

			
            return;
        }
    }

    /// <summary>
    /// Hiding the pressed button and showing the other one means the player can only alternate
    /// between the two covers.
    /// </summary>
    public void leftButton()
    {
        lftBtn.SetActive(false);
        rgtBtn.SetActive(true);
        coverMoving = true;
        Target = leftTarget;
        GetComponent<FPSController>().enabled = false;
        GetComponent<FPSInputController>().enabled = false;
        // Rotation is reset to identity before the move, and Move then turns the player toward
        // Target from there.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        GameObject.FindWithTag("Man").GetComponent<Animation>().Play("run");
        

    }

    public void RightButton()
    {
        lftBtn.SetActive(true);
        rgtBtn.SetActive(false);
        coverMoving = true;
        Target = rightTerget;
        GetComponent<FPSController>().enabled = false;
        GetComponent<FPSInputController>().enabled = false;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        GameObject.FindWithTag("Man").GetComponent<Animation>().Play("run");
        

    }
}
