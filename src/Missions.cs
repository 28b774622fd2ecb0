/*
 * Sets up the mission screen for the current level and types the mission text onto it one
 * character at a time. Awake requests an interstitial ad, and Start shows it, resets the time
 * scale and fills the UI texts based on GlobalScripts.CurrLevelIndex. In scenes with build index 0
 * or 1, Start then begins the typing. Each typing step is a coroutine that waits, plays the clip,
 * appends a character, and then starts a new copy of itself. The chain ends once isMissionTyping
 * is set, and the text is hidden after a delay. The buttons load other scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Missions : MonoBehaviour
{

   
    public AudioClip clip;
    /// <summary>
    /// Position of the next character to type. Both missionOne and missionTwo use it and only ever
    /// increment it.
    /// </summary>
    int charIndex = 0;

    public Text missionTextMesh;
    public Text MissionInLevel;
    public Text SuccessText,FailedText,Objectv;
    public AudioSource audioSource;
    /// <summary>
    /// When true, the next run of MissionCorutine or MissionCorutine2 exits at once without waiting
    /// or starting another run.
    /// </summary>
    public bool isMissionTyping;

    /// <summary>
    /// mission1 is the text typed by Start; mission2 is typed by the parameterless
    /// StartMissionMessage.
    /// </summary>
    string mission1 = string.Empty;
    string mission2 = string.Empty;

    void Awake()
    {

        // Loads the ad here so it has the time until Start to be ready for showAd.
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

    }
    // Use this for initialization
    void Start()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);

        // The coroutines wait with WaitForSeconds, which uses scaled time, so a time scale of 0
        // would stall the typing.
        Time.timeScale = 1;


        
        // An index outside 0 to 9 changes no texts and leaves mission1 empty, so the first typing
        // step finds nothing to append and ends the chain.
        if (GlobalScripts.CurrLevelIndex == 0)
        {
            Objectv.text = "80";

            mission1 = "Kill enemies.";
            MissionInLevel.text = "Kill 2 enemies";

            SuccessText.text = "Kill 2 enemies";
            
            FailedText.text = "enemies has escaped from the premises.";
        }

        else if (GlobalScripts.CurrLevelIndex == 1)
        {
            Objectv.text = "160";
            mission1 = "Eliminate enemies";
            MissionInLevel.text = "Kill 4 enemies";
            SuccessText.text = "Kill 4 enemies";
            FailedText.text = "enemies has escaped from the premises.";
        }

        else if (GlobalScripts.CurrLevelIndex == 3)
        {
            Objectv.text = "240";
            mission1 = "Eliminate enemies";
            MissionInLevel.text = "Kill 6 enemies";
            SuccessText.text = "Kill 6 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 2)
        {
            Objectv.text = "200";
            mission1 = "Take down enemies";
            MissionInLevel.text = "Kill 5 enemies";
            SuccessText.text = "Kill 5 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 4)
        {
            Objectv.text = "80";
            mission1 = "Kill enemies";
            MissionInLevel.text = "Kill 2 enemies";
            SuccessText.text = "Kill 2 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 5)
        {
            Objectv.text = "240";
            mission1 = "Eliminate enemies!";
            MissionInLevel.text = "Kill 6 enemies";
            SuccessText.text = "Kill 6 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 6)
        {
            Objectv.text = "200";
            mission1 = "Kill enemies!";
            MissionInLevel.text = "Kill 5 enemies";
            SuccessText.text = "Kill 5 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 7)
        {
            Objectv.text = "280";
            mission1 = "Take out enemies!";
            MissionInLevel.text = "Kill 7 enemies";
            SuccessText.text = "Kill 7 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 8)
        {
            Objectv.text = "360";
            mission1 = "Counter attack!";
            MissionInLevel.text = "Kill 8 enemies";
            SuccessText.text = "Kill 8 enemies";
            FailedText.text = "Commando down! Try again.";
        }
        else if (GlobalScripts.CurrLevelIndex == 9)
        {
            Objectv.text = "400";
            mission1 = "Time for war!";
            MissionInLevel.text = "Kill 9 enemies";
            SuccessText.text = "Kill 9 enemies";
          
            FailedText.text = "Commando down! Try again.";
        }

        // Only scenes with build index 0 or 1 type the mission.
        if (Application.loadedLevel <= 1)
        {
            // With 0.1 s per step, "Kill enemies." (13 characters) takes 13 steps to type plus one
            // more step to finish, about 1.4 s in all, and stays visible 2 s longer.
            StartMissionMessage(0.1f, mission1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartMissionMessage(float showtime, string str)
    {
        // Cancels any running typing chain so that two chains never append at the same time.
        StopAllCoroutines();
        missionTextMesh.gameObject.SetActive(true);

        isMissionTyping = false;

        StartCoroutine(MissionCorutine(showtime, str));
    }

    public void StartMissionMessage()
    {

        missionTextMesh.gameObject.SetActive(true);
        isMissionTyping = false;
        StartCoroutine(MissionCorutine2(mission2));


    }

    /// <summary>
    /// Each run does a single step, so the delay t applies between every pair of characters. The
    /// run started after the final step sees isMissionTyping is true and exits.
    /// </summary>
    IEnumerator MissionCorutine(float t, string str)
    {
        if (!isMissionTyping)
        {
            yield return new WaitForSeconds(t);
            audioSource.GetComponent<AudioSource>().PlayOneShot(clip);
            missionOne(str);
            StartCoroutine(MissionCorutine(t, str));
        }
    }
    /// <summary>
    /// Same chain as MissionCorutine, but with a fixed 0.1 s delay and missionTwo as its step.
    /// </summary>
    IEnumerator MissionCorutine2(string str)
    {
        if (!isMissionTyping)
        {
            yield return new WaitForSeconds(0.1f);
            audioSource.GetComponent<AudioSource>().PlayOneShot(clip);
            missionTwo(str);
            StartCoroutine(MissionCorutine2(str));
        }
    }

    public void missionOne(string st)
    {

        // When charIndex reaches the length, no character is added; typing is marked finished and
        // the text is hidden 2 s later.
        if (charIndex < st.Length)
        {
            missionTextMesh.text += mission1[charIndex];
            charIndex++;

        }
        else
        {
            isMissionTyping = true;

            Invoke("DeActiveUIlable", 2f);

        }
    }
    /// <summary>
    /// Works like missionOne, but keeps the finished text visible for 5 s.
    /// </summary>
    public void missionTwo(string st)
    {

        if (charIndex < st.Length)
        {
            missionTextMesh.text += mission2[charIndex];
            charIndex++;

        }
        else
        {
            isMissionTyping = true;

            Invoke("DeActiveUIlable", 5f);

        }
    }


    public void PlayButton()
    {
        // Loads the scene at build index 2.
        Application.LoadLevel(2);
    }

    public void BackButton()
    {
        // Stops the typing chain before scene 0 replaces this one.
        StopAllCoroutines();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Called by name through Invoke, so a rename must also change both Invoke strings.
    /// </summary>
    void DeActiveUIlable()
    {
        missionTextMesh.gameObject.SetActive(false);
    }

}
