/*
 * Runs the mission briefing screen for the level in GlobalScripts.CurrLevelIndex. Awake puts the
 * panels into the briefing state and turns audio back on if sound is enabled. Start then fills in
 * the alert, the progress bar and the mission texts. Update mirrors the saved Gold and Diamond
 * totals from PlayerPrefs on every frame. The public button handlers play a click sound and then
 * do one of four things. They switch to the after-mission panel and show a player object chosen by
 * level, switch back, load scene 2 to play, or load scene 0 to go back.
 */
using UnityEngine ;
using UnityEngine.UI;

public class MissionControl : MonoBehaviour
{
	public AudioSource audio1;
	public AudioClip buttonSound;
	public Text Alert,MissionBarText,TotalDiamonds,TotalGold,MissionTop,MissionBottom;
	public Image MissionBar;
	public GameObject Player,Player2,Player5,Player6,Player3,AlertPanel,loading,AfterMissionPanel,MissionPanel;
	/// <summary>
	/// Awake resets the panels before Start reads the level, so the screen always opens on the
	/// briefing view whatever state the scene was saved in.
	/// </summary>
	void Awake(){
		
		if (GlobalScripts.soundBool) {    // if sound is on
			AudioListener.volume=1f;
			AudioListener.pause=false;
		}

		Debug.Log("Gun "+Selectmanage.count);
		AfterMissionPanel.SetActive (false);
		MissionPanel.SetActive (true);
		Player.SetActive (true);
	}
	void Start ()
	{
		// The purchase hint is shown only on levels 1, 3, 5 and 7. On every other level the panel
		// is hidden explicitly.
		if (GlobalScripts.CurrLevelIndex == 1 || GlobalScripts.CurrLevelIndex == 3 || GlobalScripts.CurrLevelIndex == 5|| GlobalScripts.CurrLevelIndex == 7) {
			Alert.text = "Commando! You can purchase more bullets with your earned diamonds!";
			AlertPanel.SetActive(true);
		} else {
			AlertPanel.SetActive(false);
		}
		// Progress runs over sets of five levels, 0.2 a step. For example, index 2 and index 7 both
		// give "[3/5]" and a fill of 0.6.
		MissionBarText.text="["+(GlobalScripts.CurrLevelIndex%5+1)+"/5]";
		MissionBar.fillAmount=(GlobalScripts.CurrLevelIndex%5+1)*0.2f;
		// Each branch matches one exact index, so their order does not matter. An index outside 0
		// to 9 leaves the texts as they were set in the scene.
		if(GlobalScripts.CurrLevelIndex==0)
		{
			MissionTop.text="Kill enemies";
			MissionBottom.text="Eliminate 2 enemy Robots guarding the hut.";
		}
		else if (GlobalScripts.CurrLevelIndex == 1)
		{
			MissionTop.text="Eliminate enemies";
			MissionBottom.text="Kill 4 enemies before they can relay your position.";
		}
		else if(GlobalScripts.CurrLevelIndex==3)
		{
			MissionTop.text="Eliminate enemies";
			MissionBottom.text="6 enemies are counter shooting towards our commando. Use THERMAL to relay their position and kill them.";
		}
		else if(GlobalScripts.CurrLevelIndex==2)
		{
			MissionTop.text="Take down enemies";
			MissionBottom.text="We've spotted 5 enemies. Kill them before they can relay your position.";
		}
		else if (GlobalScripts.CurrLevelIndex == 4)
		{
			MissionTop.text="Kill special enemies";
			MissionBottom.text="Eliminate 2 armored special forces enemies!";
		}
		else if(GlobalScripts.CurrLevelIndex==5)
		{
			MissionTop.text="Eliminate special forces enemies";
			MissionBottom.text="Kill 6 helmeted special forces enemies before they can relay your position!";
		}
		else if(GlobalScripts.CurrLevelIndex==6)
		{
            MissionTop.text = "Kill elite enemies";
            MissionBottom.text = "Secure the site by killing 5 heavy-armored enemies!";
		}
		else if (GlobalScripts.CurrLevelIndex == 7)
		{
			MissionTop.text="Take out enemies";
			MissionBottom.text="Destroy 7 heavy-armored enemies quickly!";
		}
		else if (GlobalScripts.CurrLevelIndex == 8)
		{
            MissionTop.text = "Counter attack";
            MissionBottom.text = "We've been compromised. Protect yourself and take out enemies";
		}
        else if (GlobalScripts.CurrLevelIndex == 9)
        {
            MissionTop.text = "Time for war";
            MissionBottom.text = "Eliminate enemies";
        }
	}
	
	void Update(){
		// GetInt returns 0 for a key that was never saved. Reading both values every frame means a
		// change saved elsewhere shows up here without a refresh call.
		TotalGold.text=PlayerPrefs.GetInt("Gold").ToString();
		TotalDiamonds.text=PlayerPrefs.GetInt("Diamond").ToString();
	}
	
	/// <summary>
	/// Player gives way to one alternative object chosen by level. Levels 0 and 1 show Player2.
	/// Levels 2, 3, 6 and 7 show Player3. Levels 4 and 5 show Player5. Levels 8 and 9 show Player6.
	/// Any other index shows none of them.
	/// </summary>
	public void AfterMissionPanelController()
	{
		audio1.PlayOneShot(buttonSound);
			AfterMissionPanel.SetActive (true);
			MissionPanel.SetActive (false);
			Player.SetActive (false);

		if (GlobalScripts.CurrLevelIndex == 0 || GlobalScripts.CurrLevelIndex == 1)
		{
		
			Player2.SetActive (true);
		} 
		else if(GlobalScripts.CurrLevelIndex == 2 || GlobalScripts.CurrLevelIndex == 3)
		{
			
			Player3.SetActive (true);
		} 
		else if (GlobalScripts.CurrLevelIndex == 4 )
		{
		
			Player5.SetActive (true);
			
		} 
		else if(GlobalScripts.CurrLevelIndex == 5)
		{
			
			Player5.SetActive (true);
		} 
		else if (GlobalScripts.CurrLevelIndex == 6 || GlobalScripts.CurrLevelIndex == 7)
		{
		
			Player3.SetActive (true);
			
		} 
		else if( GlobalScripts.CurrLevelIndex == 8 || GlobalScripts.CurrLevelIndex == 9)
		{
			
			Player6.SetActive (true);
		} 
	}
	/// <summary>
	/// All four alternative objects are switched off, whichever one was shown, so this handler does
	/// not need to know the level.
	/// </summary>
	public void BackAfterMissionPanelController()
	{
		audio1.PlayOneShot(buttonSound);
		AfterMissionPanel.SetActive (false);
		MissionPanel.SetActive (true);
		Player.SetActive (true);
		
		Player2.SetActive (false);
		
		Player5.SetActive (false);
		Player6.SetActive (false);
		
		Player3.SetActive (false);
		
	}
    /// <summary>
    /// Every player object and the after-mission panel are hidden, and the loading object is shown,
    /// before scene 2 is requested by build index.
    /// </summary>
    public void PlayButton()
	{
		audio1.PlayOneShot(buttonSound);
		Player.SetActive (false);
		
		Player2.SetActive(false);
		Player5.SetActive(false);
		Player3.SetActive(false);
		Player6.SetActive(false);
		
		AfterMissionPanel.SetActive (false);
		
		
		loading.SetActive(true);
        Application.LoadLevel(2);
	}
	
	
	public void BackButton()
	{
		audio1.PlayOneShot(buttonSound);
		
		// Scene 0 is loaded by build index, and this screen's panel state is not reset first.
		Application.LoadLevel(0);
	}
}
