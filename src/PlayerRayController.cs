/*
 * Casts a ray forward from this object each frame to tag enemies and report their distance on
 * screen, and it shares its findings through static flags on Gun and a static enemyPosition. A hit
 * on an EnemyChild shows the distance and a tagging message, but only if a Slider under that
 * enemy's Canvas reads exactly 100. On the single-target level, the first such frame records the
 * hit point and enemy position and raises Gun.SlowDetectionBullet. A hit on an Enemy sets
 * checkShoot on the player's Gun.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerRayController : MonoBehaviour {

    private Vector3 getHit;
    public Text Targettext;
    public Text DistanceText;
    public float chngPvt;
    public float length;

    public GameObject NormalCamera;
    public GameObject Player;
    RaycastHit hit;
    private Vector3 initialPosition;

    private float Distance;
    public static Vector3 enemyPosition;
    void Awake()
    {
        // Distances are measured from this spawn position, not from where the object currently is.
        initialPosition = transform.position;

        
    }
    void Start()
    {
        Targettext.text = string.Empty;
        
    }

	// Update is called once per frame
    void Update () {

        Vector3 direction = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position + transform.up * chngPvt, direction * length, Color.red);

        #region NormalRayvision
        Vector3 scondaryDirection = NormalCamera.transform.TransformDirection(Vector3.forward);


        // The green ray from the screen centre is only drawn for debugging and plays no part in
        // the raycast below.
        Vector3 normalMidPoint = NormalCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2,0));
         Debug.DrawRay(normalMidPoint, scondaryDirection * length, Color.green);
        #endregion
        // length only scales the direction here, so the cast has no distance limit.
        if (Physics.Raycast(transform.position + transform.up * chngPvt, direction * length, out hit))
        {
         
            Debug.Log("CHK  " + hit.collider.tag);
            if (hit.collider.CompareTag("EnemyChild") && hit.collider.gameObject.transform.parent.transform.FindChild("Canvas").transform.GetChild(0).GetComponent<Slider>().value == 100f)
            {
                    Distance = Vector3.Distance(initialPosition, hit.point);
                  
                        

                        // Because SlowDetectionBullet stays true while the enemy remains under the
                        // ray, getHit and enemyPosition hold the first frame's values until the
                        // ray leaves the target.
                        if (GlobalScripts.LevelTargetCount == 1 && Gun.SlowDetectionBullet == false)
                        {
                            getHit = hit.point;
                            enemyPosition = hit.collider.gameObject.transform.position;

                            Gun.SlowDetectionBullet = true;
                        }



                        // Example: a hit 5.2 units from the start shows "Distance 6 Yards".
                        Distance = Mathf.Ceil(Distance);
                        DistanceText.text = "Distance " + Distance.ToString() + " Yards";





                        Targettext.text = "TAGGING TARGET";
                   
                
            }

            else
            {
                // Losing the tagged target, or missing everything, clears the flag and both texts,
                // so the next valid hit records a fresh point.
                Gun.SlowDetectionBullet = false;
                Targettext.text = string.Empty;
                DistanceText.text = string.Empty;
            }
            if (hit.collider.CompareTag("Enemy"))
            {
                if (Player.GetComponent<Gun>().checkShoot == false)
                {
                    Player.GetComponent<Gun>().checkShoot = true;
                }
            }

           
            
          
            
        }
        else
        {
            Gun.SlowDetectionBullet = false;
            Targettext.text = string.Empty;
            DistanceText.text = string.Empty;
        }
 
    }


    /// <summary>
    /// Returns Vector3.zero until a hit point has been recorded.
    /// </summary>
    public Vector3 GetHitPoint()
    {
        return getHit;
    }
}
