/*
 * Runs one level's interface and the game state it shares with gameplay code. GlobalScripts holds
 * static counters and flags that both sides read and write, and GameUI turns them into labels,
 * panels and audio changes. Start calls StartLevel, which resets the statics, activates the
 * current level object and counts its enemies. Update then runs a ready countdown until GamePlay
 * switches the state to GamePlaying. Each frame Update also refreshes the ammo and kill labels,
 * opens the pause, failure or success panel once per panelShown latch, and ticks three aid timers
 * that switch thermal, auto-spotter and slow motion off when they run out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.EventSystems;

/// <summary>
/// Static fields keep their values across scene loads, so per-level values must be reset by
/// StartLevel rather than by a new scene.
/// </summary>
public static class GlobalScripts
{
    /// <summary>
    /// Holds the number of enemies still remaining, while initEnemyCount keeps the level's starting
    /// number; Update shows kills as their difference.
    /// </summary>
    public static int LevelTargetCount;
    public static int initEnemyCount;
    public static int currEnemyHealth;
    // MODE 1 -- game play loosing option
    // MODE 2 -- game played with pause/ game resume options
    public static int Mode;
    /// <summary>
    /// GameReady covers the intro countdown before the player is enabled; only GamePlaying makes
    /// Update tick the aid timers.
    /// </summary>
    public enum GameState { GameReady, GamePlaying }
    public static GameState gameState;
    public static int Speed_Animal = 0;
    public static bool playerOnTriggerAnimal;
    public static float damage_player;
    /// <summary>
    /// Health on a 0 to 100 scale: StartLevel sets it to 100 and Update maps it onto the health
    /// bar.
    /// </summary>
    public static float MissionStatus;
    public static string id;
    public static string scerct;
    public static string failStatement;
    public static int BackValueMissionStatement = 0;
    public static int NextValu = 0;
    public static bool EnemyHit = false;
    public static int HeadShootCount = 0;
    public static int BodyShootCount = 0;
    public static int LegsShootCount = 0;
    public static int EnemyKill = 0;
    public static bool enemyLastBullet = false;
    public static int CurrLevelIndex;
    public static bool ThermalEffect = false;
    public static bool AutoSpotr = false;
    public static bool SlOWEnv = false;

    /// <summary>
    /// Remaining uses of each aid, set by StartLevel and lowered each time an aid is switched off;
    /// a count that reaches 0 is stored as -1.
    /// </summary>
    public static int ThermalCount;
    public static int AutoSpotrCount;
    public static int SlowMotionCount;
    public static bool PlayerLastBullet = false;
    public static int[] TotalBulletArray = new int[] { 20, 30, 40, 45, 20, 100,100,100,100,100 };
    public static int PlayerBullet = 0;
    public static int TotalPlayerBullet = 0;
    public static int DimndCount = 0;
    /// <summary>
    /// Once set, Update opens the success panel and stops refreshing the ammo and kill labels;
    /// Start, Next_Level and Replay_Button clear it.
    /// </summary>
    public static bool Levelsuccesflag = false;
    public static bool Levelfaildflag = false;
    public static bool soundBool = true;
    public static bool currIndex = false;
}
public class GameUI : MonoBehaviour
{
    public AudioSource audio1;
    public AudioClip buttonSound;

    public Text HitInfo, Auto_Slow_Info;

    public GameObject Player;
    public GameObject GamePlayPlayer;
    public GameObject Hand;
    public Text enemycount, BulletCount,HeadShotBouns, leg, body, objective,totlDiamonds, totalGold, AutoSpotrText,SlowEnvText, ThermalText,AutoSpotrTextTogl;
    public Text FailHeadShotBouns, Failleg, Failbody, Failobjective, FailtotlDiamonds, FailtotalGold, Congratstext;
    public GameObject[] levels;
    public bool val = false;
    public float[] timeLimit;
    public GameObject deadCamera;
    public GameObject cMainCamera;
    public GameObject infoPanel;
    public GameObject Pause_Panel;
    public GameObject Dead_Panel, Succes_Panel, Every_Panel, Failed_Panal,CongratsPanel;
    public AudioSource otherAudioSource, otherAudioSource1;
    public Text uiLabel_other;
    public Text AlertMsg;
    public GameObject sprite_logo;
    /// <summary>
    /// Seconds of the ready phase before Update calls GamePlay on its own; scaled time, so it only
    /// advances while timeScale is above 0.
    /// </summary>
    private float Logo_time = 10f;
    public Image player_healthbar;
    public AudioClip[] SoundLevels;

    /// <summary>
    /// Configured aid durations; Start copies them into the Init fields so every activation
    /// restarts its countdown from the full length.
    /// </summary>
    public float AutoSpotrTime = 0, SlowMotionTime = 0, ThermalTime = 0;
    float AutoSpotrTimeInit, SlowMotionTimeInit, ThermalTimeInit;

    private bool SoundStats;
    public bool showRingDirection;
    /// <summary>
    /// Lowered by RingPassed with no lower bound.
    /// </summary>
    public int ringsRemaining;

    /// <summary>
    /// Preloads the end-of-level interstitial and hides the banner before the level begins, so the
    /// success or failure branch of Update can show it.
    /// </summary>
    void Awake()
    {
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.hideBanner();
    }

    void Start()
    {
        Debug.Log("Index "+GlobalScripts.CurrLevelIndex);
        // The info panel appears only on the first level; Skip or GamePlay closes it.
        if (GlobalScripts.CurrLevelIndex == 0)
        {
            infoPanel.SetActive(true);
        }

        // These must be captured before Update starts decrementing the public timers, or the reset
        // values would already be reduced.
        AutoSpotrTimeInit = AutoSpotrTime;
        SlowMotionTimeInit = SlowMotionTime;
        ThermalTimeInit = ThermalTime;


        AutoSpotrText.gameObject.SetActive(false);
        ThermalText.gameObject.SetActive(false);
        SlowEnvText.gameObject.SetActive(false);

        val = false;

        if (GlobalScripts.soundBool)
        {
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }
        // Level-specific hints: index 1 explains slow motion, indexes 8 and 9 explain the
        // auto-spotter, and every other level hides the alert.
        if (GlobalScripts.CurrLevelIndex == 1)
        {
            AlertMsg.text = "Enemies are trying to run and escape from the premises. Use slow-mo to slow down the fleeing targets.\nHowever, this slow-mo effect will only stay for 20 seconds so move quickly!";
            sprite_logo.SetActive(true);
        }
        else if(GlobalScripts.CurrLevelIndex == 8||GlobalScripts.CurrLevelIndex == 9){
            AlertMsg.text = "Use the auto-spotter and turn it ON to quickly reveal the hidden enemies in the environment!";
            sprite_logo.SetActive(true);
        }
        else
        {
            sprite_logo.SetActive(false);
        }

        GamePlayPlayer.SetActive(false);
        HitInfo.text = string.Empty;
        // StartLevel sets timeScale to 0, and the lines after it restore 1, so the ready countdown
        // in Update still advances.
        StartLevel();
        GlobalScripts.Levelsuccesflag = false;
        Player.gameObject.SetActive(false);
        GlobalScripts.Mode = 0;
        // Without this the game would stay frozen at the 0 that StartLevel set, Time.deltaTime
        // would be zero and Logo_time would never run out.
        Time.timeScale = 1.0f;
        Pause_Panel.SetActive(false);
    }



    string GetTimeString(float sec)
    {
        string timeText;

        // Formats as mm:ss and writes to the auto-spotter label. 75.4 seconds gives "01:15".
        int totalMinute = (int)sec / 60;
        // The cast binds before the division, so this is integer division on whole seconds; 59.9
        // gives minute 0 and remainder 59.
        int remainingSec = (int)sec - totalMinute * 60;
        string stringSec;
        stringSec = remainingSec.ToString();
        if (remainingSec < 10)
        {
            stringSec = "0" + remainingSec.ToString();
        }
        string stringTotalMinute;
        stringTotalMinute = totalMinute.ToString();
        if (totalMinute < 10)
        {
            stringTotalMinute = "0" + totalMinute.ToString();
        }
        timeText = stringTotalMinute + ":" + stringSec;
        AutoSpotrText.text = timeText;
        return timeText;
    }

    /// <summary>
    /// Same mm:ss formatting as GetTimeString, but it writes the result to the thermal label.
    /// </summary>
    string GetTimeStringThermal(float sec)
    {
        string timeText;

        int totalMinute = (int)sec / 60;
        int remainingSec = (int)sec - totalMinute * 60;
        string stringSec;
        stringSec = remainingSec.ToString();
        if (remainingSec < 10)
        {
            stringSec = "0" + remainingSec.ToString();
        }
        string stringTotalMinute;
        stringTotalMinute = totalMinute.ToString();
        if (totalMinute < 10)
        {
            stringTotalMinute = "0" + totalMinute.ToString();
        }
        timeText = stringTotalMinute + ":" + stringSec;
        ThermalText.text = timeText;
        return timeText;
    }
    /// <summary>
    /// Same mm:ss formatting again, written to the slow-motion label.
    /// </summary>
    string GetTimeStringSlow(float sec)
    {
        string timeText;

        int totalMinute = (int)sec / 60;
        int remainingSec = (int)sec - totalMinute * 60;
        string stringSec;
        stringSec = remainingSec.ToString();
        if (remainingSec < 10)
        {
            stringSec = "0" + remainingSec.ToString();
        }
        string stringTotalMinute;
        stringTotalMinute = totalMinute.ToString();
        if (totalMinute < 10)
        {
            stringTotalMinute = "0" + totalMinute.ToString();
        }
        timeText = stringTotalMinute + ":" + stringSec;
        SlowEnvText.text = timeText;
        return timeText;
    }

    void Update()
    {
        if (GlobalScripts.gameState == GlobalScripts.GameState.GameReady)
        {
            // GamePlay switches gameState to GamePlaying, so this branch fires on a single frame
            // only.
            if (Logo_time < 0)
            {
                GamePlay();
            }
            Logo_time -= Time.deltaTime;
        }
        // The health of 0 to 100 is mapped onto fillAmount of 0 to 1; for example, health 45 fills
        // the bar to 0.45.
        player_healthbar.fillAmount = GlobalScripts.damage_player * 0.01f;
        if (!GlobalScripts.Levelsuccesflag)
        {
           BulletCount.text = "[" + GlobalScripts.PlayerBullet + "/" + GlobalScripts.TotalPlayerBullet + "]";
           // Shows enemies killed out of the total; with 7 at the start and 3 remaining the label
           // reads "[4/7]".
           enemycount.text = "[" + (GlobalScripts.initEnemyCount - GlobalScripts.LevelTargetCount) + "/" + GlobalScripts.initEnemyCount + "]";
        }

        // panelShown latches each panel so it opens once, not every frame. Resume_Button clears it
        // for the next pause. Setting timeScale to 0 also freezes every countdown below and the
        // ready timer.
        if (GlobalScripts.Mode == 2 && GlobalScripts.Mode != 1 && !panelShown)
        {
            MoPubAds.showBanner();
            panelShown = true;
            // Stops player movement while paused; Resume_Button re-enables the same component.
            GameObject.FindWithTag("Player").GetComponent<FPSInputControllerMobile>().enabled = false;
            Every_Panel.SetActive(false);
            Pause_Panel.gameObject.SetActive(true);
            if (GlobalScripts.soundBool)
            {
                // Muting happens only when sound is enabled, so a player who turned sound off
                // keeps that setting.
                AudioListener.volume = 0;

            }
            Time.timeScale = 0.0f;
        }
        else if (GlobalScripts.Mode == 1 && !panelShown)
        {
            // The failure branch runs once after GameOver sets Mode 1. It leaves timeScale
            // unchanged, and unlike the success branch it saves no gold or diamonds.
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            panelShown = true;
            // Gold values are 70 per head shot, 30 per leg shot and 50 per body shot, matching the
            // success panel.
            FailHeadShotBouns.text = "" + GlobalScripts.HeadShootCount * 70;
            Failleg.text = "" + GlobalScripts.LegsShootCount * 30;
            Failbody.text = "" + GlobalScripts.BodyShootCount * 50;
            // The objective shows the full reward, while diamonds count only kills. With 5 enemies
            // and 2 remaining, the objective shows 200 and diamonds show 120.
            Failobjective.text = "" + GlobalScripts.initEnemyCount * 40;
            FailtotalGold.text = "" + (GlobalScripts.HeadShootCount * 70 + GlobalScripts.LegsShootCount * 30 + GlobalScripts.BodyShootCount * 50);
            FailtotlDiamonds.text = "" + (GlobalScripts.initEnemyCount - GlobalScripts.LevelTargetCount) * 40;
            Pause_Panel.gameObject.SetActive(false);
            Every_Panel.gameObject.SetActive(false);
            GamePlayPlayer.SetActive(true);
            Failed_Panal.gameObject.SetActive(true);
            Succes_Panel.gameObject.SetActive(false);
        }
        // The non-short-circuit & on two bools gives the same result as &&. The panelShown latch
        // keeps the success coroutine from starting more than once.
        if (GlobalScripts.Levelsuccesflag & !panelShown)
        {
            Debug.Log("Level Success");
            panelShown = true;
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            HeadShotBouns.text = "" + GlobalScripts.HeadShootCount * 70;
            leg.text = "" + GlobalScripts.LegsShootCount * 30;
            body.text = "" + GlobalScripts.BodyShootCount * 50;
            totlDiamonds.text = "" + GlobalScripts.initEnemyCount * 40;
            totalGold.text = "" + (GlobalScripts.HeadShootCount * 70 + GlobalScripts.LegsShootCount * 30 + GlobalScripts.BodyShootCount * 50);
            // On success every enemy is down, so objective and diamonds both show initEnemyCount
            // times 40.
            objective.text = "" + GlobalScripts.initEnemyCount * 40;
            Every_Panel.gameObject.SetActive(false);
            StartCoroutine(SuccessPanel());
            if (GlobalScripts.soundBool)
            {
                AudioListener.volume = 0;

            }
        }

        // The three timers decrement on every frame of play even while their aid is off; each
        // toggle resets its timer to the configured length.
        if (GlobalScripts.gameState == GlobalScripts.GameState.GamePlaying)
        {
            AutoSpotrTime -= Time.deltaTime;
            SlowMotionTime -= Time.deltaTime;
            ThermalTime -= Time.deltaTime;
            GetTimeString(AutoSpotrTime);
            GetTimeStringSlow(SlowMotionTime);
            GetTimeStringThermal(ThermalTime);

            // An expired aid is switched off through the same toggle that the button uses, so the
            // use count drops as if the player had pressed it.
            if ((GlobalScripts.AutoSpotr)  && (AutoSpotrTime <= 0))
            {
                AutoSpotr();
            }
            if ((GlobalScripts.ThermalEffect)  && (ThermalTime <= 0))
            {
                ThermalEffectControl();
            }
            if ((GlobalScripts.SlOWEnv)  && (SlowMotionTime <= 0))
            {
                EnvSlowMotion();
            }
            
        }
        
    }
    IEnumerator TimeLimitSound()
    {
        for(int i=0; i<3; i++)
        {
            yield return new WaitForSeconds(1.0f);
            
        }
    }
    /// <summary>
    /// Latch that stops a panel from reopening each frame; only Resume_Button clears it, and a
    /// reloaded scene starts with a new instance where it is false.
    /// </summary>
    bool panelShown;

    /// <summary>
    /// Undoes StopFunc: it re-enables the two tagged guns and player movement, restores audio,
    /// clears the latch and resumes time.
    /// </summary>
    public void Resume_Button()
    {
        MoPubAds.hideBanner();
        GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = true;
        GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = true;
        panelShown = false;
        if (GlobalScripts.soundBool)
        {
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }
        audio1.PlayOneShot(buttonSound);

        GameObject.FindWithTag("Player").GetComponent<FPSInputControllerMobile>().enabled = true;
        // Mode must leave 2, or Update would open the pause panel again once panelShown is cleared.
        GlobalScripts.Mode = 0;
        Time.timeScale = 1.0f;
        Pause_Panel.SetActive(false);
        Every_Panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Time.timeScale and the statics persist across scene loads, so both are reset before the menu
    /// scene loads.
    /// </summary>
    public void Main_Button()
    {
        audio1.PlayOneShot(buttonSound);
        Time.timeScale = 1.0f;
        GlobalScripts.Mode = 0;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Moves to the next level index and records progress. The saved "level_num" only ever rises:
    /// finishing index 3 with 5 saved leaves it at 5, while 3 saved becomes 4.
    /// </summary>
    public void Next_Level()
    {
		audio1.PlayOneShot(buttonSound);
        if (GlobalScripts.soundBool)
        {
            AudioListener.volume = 1;

        }
        GlobalScripts.CurrLevelIndex += 1;
        GlobalScripts.Levelsuccesflag = false;
        Time.timeScale = 1.0f;
        GlobalScripts.Mode = 0;
        Succes_Panel.SetActive(false);

        if (GlobalScripts.CurrLevelIndex > PlayerPrefs.GetInt("level_num"))
        {
            PlayerPrefs.SetInt("level_num", GlobalScripts.CurrLevelIndex);
        }

        // Set before loading scene 0 so the menu scene can read it.
        GlobalScripts.NextValu = 1;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Reloads scene 1 with CurrLevelIndex unchanged, so Start and StartLevel rebuild the same
    /// level and also restore timeScale.
    /// </summary>
    public void Replay_Button()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        audio1.PlayOneShot(buttonSound);
        GlobalScripts.Levelsuccesflag = false;
        SceneManager.LoadScene(1);
       
    }

    public void Menu_Button()
    {
        audio1.PlayOneShot(buttonSound);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Sets BackValueMissionStatement to 1 before returning to scene 0.
    /// </summary>
    public void back_Button()
    {
        audio1.PlayOneShot(buttonSound);
        GlobalScripts.BackValueMissionStatement = 1;
        Application.LoadLevel(0);
    }

    public void Showdead()
    {
    }

    /// <summary>
    /// Pause button: it disables the two tagged guns, shows the pause panel and sets Mode 2. On the
    /// next frame Update shows the banner, stops movement, mutes audio and freezes time.
    /// </summary>
    public void StopFunc()
    {
        GameObject.FindWithTag("Pistol").GetComponent<Gun>().enabled = false;
        GameObject.FindWithTag("Pistol1").GetComponent<Gun>().enabled = false;
        audio1.PlayOneShot(buttonSound);

        Pause_Panel.gameObject.SetActive(true);
        Every_Panel.gameObject.SetActive(false);
		GlobalScripts.Mode = 2;
    }

    public void SoundFunc(int Index)
    {
    }

    public void StopSoundFunc(int Index)
    {
    }

    public void RingPassed()
    {
        ringsRemaining--;
    }
    /// <summary>
    /// Resets the per-level statics, grants the aid uses and activates the level object. Thermal
    /// always gets 3 uses; auto-spotter and slow motion get 3 from index 7 up and 2 below.
    /// CurrLevelIndex must be a valid index into levels.
    /// </summary>
    public void StartLevel()
    {


        // Freezes time during setup; Start sets timeScale back to 1 once StartLevel returns.
        Time.timeScale = 0.0f;
        GlobalScripts.Mode = 0;
        GlobalScripts.LevelTargetCount = 0;
        GlobalScripts.initEnemyCount = 0;
        GlobalScripts.damage_player = 100;
        GlobalScripts.HeadShootCount = 0;
        GlobalScripts.LegsShootCount = 0;
        
        GlobalScripts.ThermalCount =3;
        if(GlobalScripts.CurrLevelIndex>=7){
            GlobalScripts.AutoSpotrCount =3;
            GlobalScripts.SlowMotionCount =3;
        }else{
            GlobalScripts.AutoSpotrCount =2;
            GlobalScripts.SlowMotionCount =2;
        }
		GlobalScripts.EnemyKill = 0;
        GlobalScripts.BodyShootCount = 0;
        GlobalScripts.enemyLastBullet = false;
        GlobalScripts.PlayerLastBullet = false;
        GlobalScripts.ThermalEffect = false;
		GlobalScripts.AutoSpotr = false;
		GlobalScripts.SlOWEnv = false;
        GlobalScripts.DimndCount = 0;
        GlobalScripts.gameState = GlobalScripts.GameState.GameReady;
        Every_Panel.gameObject.SetActive(false);
        levels[GlobalScripts.CurrLevelIndex].SetActive(true);
        if (GlobalScripts.LevelTargetCount == 0)
        {
            // The count is taken after the level object is activated, because
            // FindGameObjectsWithTag returns only active objects.
            GlobalScripts.LevelTargetCount = GameObject.FindGameObjectsWithTag("Enemy").Length;
            Debug.Log("count" + GlobalScripts.LevelTargetCount);
        }

        // initEnemyCount stays fixed for the level, while LevelTargetCount is treated by Update as
        // the number still remaining.
        GlobalScripts.initEnemyCount = GlobalScripts.LevelTargetCount;
    }

    /// <summary>
    /// Maps the level index to briefing text; any index of 9 or above falls through to the final
    /// text.
    /// </summary>
    string GetBerif()
    {
        if (GlobalScripts.CurrLevelIndex == 0)
        {
            return "Kill 2 enemy tigers guarding the hut in the environment.";
        }
        else if (GlobalScripts.CurrLevelIndex == 1)
        {
            return "Kill 4 enemy tigers in the environment before they can relay your position.";
        }
        else if (GlobalScripts.CurrLevelIndex == 2)
        {
            return "Eliminate 7 enemies\nTarget time 6:00 minutes\nHead Shots: 2.";
        }
        else if (GlobalScripts.CurrLevelIndex == 3)
        {
            return "Eliminate 8 enemies\nTarget time 6:00 minutes\nLeg Shots: 2.";
        }
        else if (GlobalScripts.CurrLevelIndex == 4)
        {
            return "Eliminate 9 enemies\nTarget time 6:00 minutes\nBody Shots: 3\nHeal Box: 1.";
        }
        else if (GlobalScripts.CurrLevelIndex == 5)
        {
            return "Eliminate 10 enemies\nTarget time 6:00 minutes\nHead Shots: 2\nHeal Box: 1.";
        }
        else if (GlobalScripts.CurrLevelIndex == 6)
        {
            return "Eliminate 12 enemies\nTarget time 6:00 minutes\nBody Shots: 4\nHeal Box: 1.";
        }
        else if (GlobalScripts.CurrLevelIndex == 7)
        {
            return "Eliminate 13 enemies\nTarget time 6:00 minutes\nHeal Box: 1.";
        }
        else if (GlobalScripts.CurrLevelIndex == 8)
        {
            return "Eliminate 14 enemies\nTarget time 6:00 minutes\nHead Shots: 3\nLeg Shots: 2\nHeal Box: 1.";
        }
        else
        {
            return "Eliminate 15 enemies\nTarget time 6:00 minutes\nHead Shots: 2\nLeg Shots: 2\nHeal Box: 1.";
        }
    }
    void KeyboardInput()
    {

    }

    /// <summary>
    /// Only sets Mode 1; the next Update shows the failure panel once.
    /// </summary>
    public void GameOver()
    {
        GlobalScripts.Mode = 1;
    }
    /// <summary>
    /// Hides the info panel only; the ready countdown keeps running.
    /// </summary>
    public void Skip()
    {
        infoPanel.SetActive(false);
    }
    /// <summary>
    /// Ends the ready phase, enables the player and switches to the main camera. Update calls it
    /// when Logo_time runs out. audio1 is muted while the level's clip from SoundLevels plays,
    /// which needs one clip per level index.
    /// </summary>
    public void GamePlay()
    {
        Hand.SetActive(false);
        sprite_logo.SetActive(false);
        infoPanel.SetActive(false);
        Player.gameObject.SetActive(true);
        GlobalScripts.gameState = GlobalScripts.GameState.GamePlaying;
        sprite_logo.gameObject.SetActive(false);
        val = true;
        audio1.volume = 0.0f;
        StartCoroutine(waitSound(SoundLevels[GlobalScripts.CurrLevelIndex].length));
        otherAudioSource1.PlayOneShot(SoundLevels[GlobalScripts.CurrLevelIndex]);
        Every_Panel.gameObject.SetActive(true);
        deadCamera.SetActive(false);
        cMainCamera.SetActive(true);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so pausing lengthens the wait before audio1 returns to 0.6.
    /// </summary>
    IEnumerator waitSound(float t)
    {
        yield return new WaitForSeconds(t);
        audio1.volume = 0.6f;
    }

    /// <summary>
    /// Toggles the thermal view. Switching it off lowers ThermalCount; switching it on shows the
    /// timer label. Starting from 3, the uses go 3, then 2 after the first switch-off, then 1, then
    /// 0, which is stored as -1.
    /// </summary>
    public void ThermalEffectControl()
    {
        audio1.PlayOneShot(buttonSound);
        if(GlobalScripts.ThermalEffect){
            Auto_Slow_Info.text = string.Empty;
            GlobalScripts.ThermalCount--;
        if (GlobalScripts.ThermalCount == 0)
        {
            GlobalScripts.ThermalCount = -1;
        }
            ThermalText.gameObject.SetActive(false);
        }else{
            ThermalText.gameObject.SetActive(true);
        }
        // The count starts at 3 and drops on turning off, so this notice shows at the first turn-on
        // only, as the other two aids' notices do at their starting count.
        if(GlobalScripts.ThermalCount==3){
            Auto_Slow_Info.text=string.Empty;
            Auto_Slow_Info.text="You will be able to use this thermal effect only THREE times in this mission";
            StartCoroutine(waitText());
        }
        // Every toggle, on or off, restarts the countdown from the configured length.
        ThermalTime=ThermalTimeInit;
        GlobalScripts.ThermalEffect = !GlobalScripts.ThermalEffect;    
        // The path is the Player's first child, then the child named FPSCamera; its first child
        // and two image effects follow the new flag state.
        Player.transform.GetChild(0).FindChild("FPSCamera").GetChild(0).gameObject.SetActive(GlobalScripts.ThermalEffect);
        Player.transform.GetChild(0).FindChild("FPSCamera").gameObject.GetComponent<NoiseAndGrain>().enabled = GlobalScripts.ThermalEffect;
        Player.transform.GetChild(0).FindChild("FPSCamera").gameObject.GetComponent<DepthOfFieldDeprecated>().enabled = GlobalScripts.ThermalEffect;
    }

    /// <summary>
    /// Toggles the auto-spotter flag and its ON/OFF label in the same way as the thermal toggle,
    /// lowering the count on each switch-off.
    /// </summary>
    public void AutoSpotr()
    {
        audio1.PlayOneShot(buttonSound);
        if(GlobalScripts.AutoSpotr){
            Auto_Slow_Info.text = string.Empty;
            GlobalScripts.AutoSpotrCount--;
        if (GlobalScripts.AutoSpotrCount == 0)
        {
            GlobalScripts.AutoSpotrCount = -1;
        }
            AutoSpotrTextTogl.text = "OFF";
            AutoSpotrText.gameObject.SetActive(false);
        }else{
           AutoSpotrText.gameObject.SetActive(true);
            AutoSpotrTextTogl.text = "ON";
        }
        //auto spotr alert start
        if(GlobalScripts.CurrLevelIndex>=7){
            if (GlobalScripts.AutoSpotrCount == 3)
            {
                Auto_Slow_Info.text = string.Empty;
                Auto_Slow_Info.text = "You will be able to use auto-spotter only THREE times in this mission";
                StartCoroutine(waitText());
            }
        }
        else if (GlobalScripts.AutoSpotrCount == 2)
        {
            Auto_Slow_Info.text = string.Empty;
            Auto_Slow_Info.text = "You will be able to use auto-spotter only TWO times in this mission";
            StartCoroutine(waitText());
        }
        //auto spotr alert end
        AutoSpotrTime = AutoSpotrTimeInit;
        GlobalScripts.AutoSpotr = !GlobalScripts.AutoSpotr;   
    }
    /// <summary>
    /// Toggles the slow-motion flag and its timer label with the same count and notice rules as the
    /// auto-spotter. It does not change Time.timeScale itself.
    /// </summary>
    public void EnvSlowMotion()
    {
        audio1.PlayOneShot(buttonSound);
        if(GlobalScripts.SlOWEnv){
        Auto_Slow_Info.text = string.Empty;
            GlobalScripts.SlowMotionCount--;
        
        if (GlobalScripts.SlowMotionCount == 0)
        {
            GlobalScripts.SlowMotionCount = -1;
        }
            
            SlowEnvText.gameObject.SetActive(false);
        }else{
            SlowEnvText.gameObject.SetActive(true);
        }
        if(GlobalScripts.CurrLevelIndex>=7){
            if (GlobalScripts.SlowMotionCount == 3)
            {
                Auto_Slow_Info.text = string.Empty;
                Auto_Slow_Info.text = "You will be able to use slow-motion effect only THREE times in this mission";
                StartCoroutine(waitText());
            }
        }
        else if (GlobalScripts.SlowMotionCount == 2)
        {
            Auto_Slow_Info.text = string.Empty;
            Auto_Slow_Info.text = "You will be able to use slow-motion effect only TWO times in this mission";
            StartCoroutine(waitText());
        }
        SlowMotionTime = SlowMotionTimeInit;
        GlobalScripts.SlOWEnv = !GlobalScripts.SlOWEnv;
    }
    /// <summary>
    /// Clears the aid notice 5 seconds of scaled time after it is shown.
    /// </summary>
    IEnumerator waitText()
    {
        yield return new WaitForSeconds(5.0f);
        Auto_Slow_Info.text = string.Empty;
    }
    /// <summary>
    /// Shows an upgrade message after levels 1, 2, 6 and 7, saves this mission's gold and diamonds
    /// into PlayerPrefs, then shows the success panel. The congratulations panel is hidden after 5
    /// seconds of scaled time.
    /// </summary>
    IEnumerator SuccessPanel()
    {
        if (GlobalScripts.CurrLevelIndex == 1 || GlobalScripts.CurrLevelIndex == 2 || GlobalScripts.CurrLevelIndex == 6 || GlobalScripts.CurrLevelIndex == 7)
        {
            if (GlobalScripts.CurrLevelIndex == 1)
            {
                Congratstext.text = "You better UPGRADE your sniper rifle for the next mission!";
            }
            else if (GlobalScripts.CurrLevelIndex == 2)
            {
                Congratstext.text = "Good shooting!\nYou'll need to upgrade your sniper rifle for the next mission!";
            }
            else if (GlobalScripts.CurrLevelIndex == 6)
            {
                Congratstext.text = "Keep it up!\nNow it's time to upgrade your weapon to SHOT GUN for the next mission!";
            }
            else if (GlobalScripts.CurrLevelIndex == 7)
            {
                Congratstext.text = "Congratulations!\nNow it's time to upgrade your weapon to ASSAULT RIFLE for the next mission!";
            }
            CongratsPanel.SetActive(true);
        }
        // This mission's gold, as the panel shows it (70 per head, 30 per leg, 50 per body), is added
        // to the saved total. For 2, 1 and 3 shots that is 140 + 30 + 150 = 320 more.
        PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold")+GlobalScripts.HeadShootCount * 70 + GlobalScripts.LegsShootCount * 30 + GlobalScripts.BodyShootCount * 50);
        // Diamonds are added to the saved total in the same way.
        PlayerPrefs.SetInt("Diamond",PlayerPrefs.GetInt("Diamond")+GlobalScripts.initEnemyCount * 40);
        if(GlobalScripts.CurrLevelIndex==4)
        {
			GamePlayPlayer.SetActive(true);
            Succes_Panel.gameObject.SetActive(true);

        }else
        {
            Succes_Panel.gameObject.SetActive(true);
            GamePlayPlayer.SetActive(true);
        }
        yield return new WaitForSeconds(5.0f);
        CongratsPanel.SetActive(false);
    }
}
