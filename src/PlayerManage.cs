/*
 * Runs the player's side of a level. On load it turns on the player controller, moves the player
 * and camera to the current level's spawn point, and loads that level's bullet allowance into
 * GlobalScripts. Each frame Update reads the shared GlobalScripts counters, locks the fire,
 * thermal, auto-spotter and slow-motion buttons once their resource is used up, and refreshes the
 * gold and diamond labels from PlayerPrefs. Button handlers open and close the shop panels. While
 * a panel is up the game is paused with Time.timeScale 0, and closing it or buying sets the scale
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerManage : MonoBehaviour
{
    /// <summary>
    /// The two Dumy buttons are hidden in Start and after a purchase once the matching "Auto" or
    /// "Slow" PlayerPrefs flag is 1.
    /// </summary>
    public Button FireButton, slowMotionButton, AutoSpotrButton, ThermalButton, slowMotionButtonDumy, AutoSpotrButtonDumy;
    public Text TotalGold, TotalGoldAuto, TotalGoldSlow,TotalDiamonds;
    public GameObject BulletInApp, BulletInAppPanel, AutoSpotrPanel, SlowMotionPanel, Player,MainCam,ControlPanel;
    public bool st;
    /// <summary>
    /// Start reads indices 0 to 8 on every run, so this needs at least nine entries. Entry k is the
    /// spawn point for level index k+1.
    /// </summary>
    public GameObject[] levelPos;
    public GameObject ThermalBtn;
    public GameObject healthBar;
    /// <summary>
    /// stat goes true once the out-of-bullets prompt has been shown, so Update does not re-show it
    /// each frame. Each bullet purchase sets it back to false.
    /// </summary>
    public bool stat,healFlg;
    /// <summary>
    /// Cached copies of the levelPos positions, filled in Start before the level switch uses them.
    /// </summary>
    private Vector3 level2Pos;
    private Vector3 level3Pos;
    private Vector3 level4Pos;
    private Vector3 level5Pos;
    private Vector3 level6Pos;
    private Vector3 level7Pos;
    private Vector3 level8Pos;
    private Vector3 level9Pos;
    private Vector3 level10Pos;
    private bool enemydetct;
    private Vector3 pos;
    private Vector3 pos3;

    void Awake()
    {
       

        // When currIndex is false, the controller is found by the scene object name "Final Player"
        // instead of the Player field.
        if (GlobalScripts.currIndex == false)
        {
            GameObject.Find("Final Player").GetComponent<PlayerCntrlr>().enabled = true;
        }
        else
        {
            Player.GetComponent<PlayerCntrlr>().enabled = true;
        }
    }

    public void HealBoxController()
    {
        // Sets the shared damage_player value back to 100 and changes nothing else here.
        GlobalScripts.damage_player = 100;
       
    }
    void Start()
    {

        // Both bullet-shop objects start hidden. Update shows BulletInApp when bullets run out,
        // and BulletInAppController shows the panel.
        BulletInApp.SetActive(false);
        BulletInAppPanel.SetActive(false);
        // The positions are read once at start. Moving a levelPos object later does not change
        // where the player spawns.
        level2Pos = levelPos[0].transform.position;
        level3Pos = levelPos[1].transform.position;
        level4Pos = levelPos[2].transform.position;
        level5Pos = levelPos[3].transform.position;
        level6Pos = levelPos[4].transform.position;
        level7Pos = levelPos[5].transform.position;
        level8Pos = levelPos[6].transform.position;
        level9Pos = levelPos[7].transform.position;
        level10Pos = levelPos[8].transform.position;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a feature never bought keeps its
        // dummy button visible.
        if (PlayerPrefs.GetInt("Auto") == 1)
        {
            AutoSpotrButtonDumy.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Slow") == 1)
        {
            slowMotionButtonDumy.gameObject.SetActive(false);
        }

        // Level index 0 keeps the scene's own player and camera placement. The health bar is
        // hidden only for indices 0 and 1.
        if (GlobalScripts.CurrLevelIndex == 0)
        {
            healthBar.SetActive(false);
            // Each level's starting ammo comes from TotalBulletArray at the same index. For
            // example, index 4 reads TotalBulletArray[4].
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
          
            Debug.Log(GlobalScripts.PlayerBullet);
        }

        else if (GlobalScripts.CurrLevelIndex == 1)
        {
            healthBar.SetActive(false);
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            // The camera is placed at exactly the same position as the player, with no offset.
            Player.transform.position = level2Pos;
            MainCam.transform.position = level2Pos;
        }
        else if (GlobalScripts.CurrLevelIndex == 2)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level3Pos;
            MainCam.transform.position = level3Pos;
        }

        else if (GlobalScripts.CurrLevelIndex == 3)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level4Pos;
             MainCam.transform.position = level4Pos;
            // The thermal button is switched on only for level indices 3, 4 and 5 in this method.
            ThermalBtn.SetActive(true);


        }

        else if (GlobalScripts.CurrLevelIndex == 4)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level5Pos;
            MainCam.transform.position = level5Pos;
            ThermalBtn.SetActive(true);



        }
        else if (GlobalScripts.CurrLevelIndex == 5)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level6Pos;
            MainCam.transform.position = level6Pos;
            ThermalBtn.SetActive(true);

        }
        else if (GlobalScripts.CurrLevelIndex == 6)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level7Pos;
            MainCam.transform.position = level7Pos;
        }
        else if (GlobalScripts.CurrLevelIndex == 7)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level8Pos;
            MainCam.transform.position = level8Pos;
        }
        else if (GlobalScripts.CurrLevelIndex == 8)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level9Pos;
            MainCam.transform.position = level9Pos;
        }

        else if (GlobalScripts.CurrLevelIndex == 9)
        {
            GlobalScripts.PlayerBullet = GlobalScripts.TotalBulletArray[GlobalScripts.CurrLevelIndex];
            Player.transform.position = level10Pos;
            MainCam.transform.position = level10Pos;

        }

        // For an index outside 0 to 9 no branch runs, so PlayerBullet keeps its earlier value and
        // that value is copied here.
        GlobalScripts.TotalPlayerBullet = GlobalScripts.PlayerBullet;


    }


    void Update()
    {
        // Using <= rather than == also catches a count pushed below zero. The stat check makes
        // this block run once per empty clip.
        if (GlobalScripts.PlayerBullet <= 0 && !stat)
        {
            
            stat = true;
            BulletInApp.SetActive(true);
            FireButton.interactable = false;
        }
        // A count of -1 means the resource is used up. Setting it to -2 makes each of these blocks
        // run only once, so the button is disabled a single time.
        if (GlobalScripts.ThermalCount == -1)
        {
            GlobalScripts.ThermalCount = -2;
            ThermalButton.interactable = false;
        }
        if (GlobalScripts.AutoSpotrCount == -1)
        {
            GlobalScripts.AutoSpotrCount = -2;
            AutoSpotrButton.interactable = false;
        }
        if (GlobalScripts.SlowMotionCount == -1)
        {
            GlobalScripts.SlowMotionCount = -2;
            slowMotionButton.interactable = false;
        }
        // The labels are read from PlayerPrefs every frame, so changes made elsewhere show up on
        // the next frame.
        TotalGold.text = PlayerPrefs.GetInt("Gold").ToString();
        TotalGoldAuto.text = PlayerPrefs.GetInt("Gold").ToString();
        TotalGoldSlow.text = PlayerPrefs.GetInt("Gold").ToString();
        TotalDiamonds.text = PlayerPrefs.GetInt("Diamond").ToString();
    }


    public void BulletInAppController()
       {
        // The method toggles the panel: if it is open it closes and resumes, otherwise it opens
        // and pauses.
        if (BulletInAppPanel.activeSelf)
        {
            BulletInAppPanel.SetActive(false);
            Time.timeScale = 1;
            // The guns tagged Pistol and Pistol1 are switched together with the pause state and
            // turned back on when the panel closes.
            GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = true;
            GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = true; 
        }
		else 
		{
            BulletInAppPanel.SetActive(true);
            GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = false;
            GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = false;
            Time.timeScale = 0;
        }
	      }

     /// <summary>
     /// Only "Auto" and "Slow" are handled. Any other string leaves the panels and time scale as
     /// they are.
     /// </summary>
     public void  AutoSpotr_SlowMotion(string name)
     {
        if (name == "Auto") {
			AutoSpotrPanel.SetActive (true);
			ControlPanel.SetActive (false);
			SlowMotionPanel.SetActive (false);
			Time.timeScale = 0;
		} else if (name == "Slow") {
			AutoSpotrPanel.SetActive (false);
			SlowMotionPanel.SetActive (true);
			ControlPanel.SetActive (false);
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// This is also called after a successful purchase, so the control panel always comes back at
	/// normal speed.
	/// </summary>
	public void BuyAutoSpotr_SlowMotionBack()
	{
		AutoSpotrPanel.SetActive (false);
		SlowMotionPanel.SetActive (false);
		ControlPanel.SetActive (true);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Auto-spotter needs at least 1500 gold and slow motion at least 500. The check compares the
	/// stored gold with the price, sets the feature flag, and enables the feature through GameUI.
	/// If there is too little gold nothing happens, and the panel stays open with the game paused.
	/// </summary>
	public void BuyAutoSpotr_SlowMotion(string name)
	{
        Debug.Log(name);
        if (name == "Auto") 
        {
			if (PlayerPrefs.GetInt ("Gold") >= 1500) {
				PlayerPrefs.SetInt ("Auto", 1);
				GameObject.Find ("GameManagerScripts/GameUIManager").GetComponent<GameUI> ().AutoSpotr ();
				// Hiding the dummy button at once matches what Start does on later loads once the
				// flag is 1.
				AutoSpotrButtonDumy.gameObject.SetActive (false);
                    Time.timeScale = 1;
                    BuyAutoSpotr_SlowMotionBack ();
			}
		} else if (name == "Slow") {
                if (PlayerPrefs.GetInt("Gold") >= 500)
                {
				PlayerPrefs.SetInt ("Slow", 1);
				GameObject.Find ("GameManagerScripts/GameUIManager").GetComponent<GameUI> ().EnvSlowMotion ();
				slowMotionButtonDumy.gameObject.SetActive (false);
				BuyAutoSpotr_SlowMotionBack ();
				Time.timeScale = 1;
			}
		}
	}

    /// <summary>
    /// There are four bullet packs: b1 gives 10 bullets for 350 diamonds, b2 gives 20 for 450, b3
    /// gives 30 for 550 and b4 gives 40 for 650. An unknown name or too few diamonds leaves
    /// everything unchanged, including the paused time scale.
    /// </summary>
    public void BuyBulletInApp(string name)
    {
        if (name == "b1")
        {
            // Example: with 400 diamonds and 0 bullets, b1 passes the check (400 >= 350), leaves
            // 10 bullets and sets the diamonds to 50.
            if (PlayerPrefs.GetInt("Diamond") >= 350)
            {
                GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = true;
                GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = true;
                GlobalScripts.PlayerBullet = GlobalScripts.PlayerBullet+10;
                // TotalPlayerBullet is reset to the new count, so it tracks the bullets held right
                // after the purchase.
                GlobalScripts.TotalPlayerBullet = GlobalScripts.PlayerBullet;
                // Setting stat back to false lets Update show the buy prompt again the next time
                // the bullets reach zero.
                stat = false;
                BulletInApp.SetActive(false);
                BulletInAppPanel.SetActive(false);
                // The fire button that Update disabled is turned back on together with the guns.
                FireButton.interactable = true;
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - 350);
                Time.timeScale = 1;
            }
        }
        else if (name == "b2")
        {
            if (PlayerPrefs.GetInt("Diamond") >= 450)
            {
                GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = true;
                GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = true;
                GlobalScripts.PlayerBullet = GlobalScripts.PlayerBullet+20;
                stat = false;
                GlobalScripts.TotalPlayerBullet = GlobalScripts.PlayerBullet;
                BulletInApp.SetActive(false);
                BulletInAppPanel.SetActive(false);
                FireButton.interactable = true;
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - 450);
                Time.timeScale = 1;
            }
        }
        else if (name == "b3")
        {
            if (PlayerPrefs.GetInt("Diamond") >= 550)
            {
                GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = true;
                GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = true;
                GlobalScripts.PlayerBullet = GlobalScripts.PlayerBullet + 30;
                stat = false;
                GlobalScripts.TotalPlayerBullet = GlobalScripts.PlayerBullet;
                BulletInApp.SetActive(false);
                BulletInAppPanel.SetActive(false);
                FireButton.interactable = true;
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - 550);
                Time.timeScale = 1;
            }
        }
        else if (name == "b4")
        {
            if (PlayerPrefs.GetInt("Diamond") >= 650)
            {
                GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = true;
                GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = true;
                GlobalScripts.PlayerBullet = GlobalScripts.PlayerBullet+40;
                stat = false;
                GlobalScripts.TotalPlayerBullet = GlobalScripts.PlayerBullet;
                BulletInApp.SetActive(false);
                BulletInAppPanel.SetActive(false);
                FireButton.interactable = true;
                PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond") - 650);
                Time.timeScale = 1;
            }
        }
    }
}
