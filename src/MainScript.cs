/*
 * Runs the title screen and the start of play. At Start it picks the current level from the saved
 * PlayerLevel, disables the listed gameplay scripts, applies the saved mute settings and shows the
 * main buttons after 1.5 s. Tapping calls StartGame, which enables those scripts, switches
 * canvases and sets isPlaying. Other classes read and clear isPlaying to stop movement, scoring
 * and death checks. A notification canvas reports a saved level beyond the configured levels, and
 * settings buttons flip music and sound flags stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class MainScript : MonoBehaviour
{
    public static MainScript Instance { get; set; }
    public Canvas MainCanvas;
    public Canvas CanvasOyun;
    public Canvas NotificationCanvas;
    public Canvas SettingsCanvas;
    public Image SoundCrossImage, MusicCrossImage,CamSettings;
    public Animator PlayerAnimator;
    public Text HighScoreText;
    public Transform HedefPoint;
    public bool isPlaying;
    public GameObject CanvasMainButton, TouchPosParent;
    public List<MonoBehaviour> Scripts= new List<MonoBehaviour>();
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Application.targetFrameRate = 60;
        // PlayerLevel defaults to 1. A saved level at or past the number of configured levels
        // falls back to level 0 and shows a notice for five seconds.
        if (PlayerPrefs.GetInt("PlayerLevel", 1) >= LevelManager.Instance.LevellerVeAyarlar.Length)
        {
            LevelManager.Instance.NowLevel = 0; NotificationSee("New Updates Wait"); NotificationClose(5);
        }
        else { LevelManager.Instance.NowLevel = PlayerPrefs.GetInt("PlayerLevel", 1); }
        // Gameplay scripts stay off until StartGame turns them on.
        for (int i = 0; i < Scripts.Count; i++)
        {
            Scripts[i].enabled = false;
        }
        // WonScript.NextLevel sets this flag before reloading, so the start animation plays on the
        // new level.
        if (PlayerPrefs.GetInt("ThisNewLevel") == 1)
        {
            PlayerAnimator.SetBool("StartingNewLevel", true);
        }
        HighScoreText.text = PlayerPrefs.GetInt("HigScore", 0).ToString();
        OpenSettingsPanel("ForStart");
        Invoke("OpenMainButton", 1.5f);
    }
    public void StartGame()
    {
        // The same level check blocks play, leaving the scripts off and showing the notice
        // instead.
        if (PlayerPrefs.GetInt("PlayerLevel", 1) >= LevelManager.Instance.LevellerVeAyarlar.Length)
        {
            NotificationSee("New Updates Wait"); NotificationClose(5);
        }
        else
        {
            for (int i = 0; i < Scripts.Count; i++)
            {
                Scripts[i].enabled = true;
            }
            MainCanvas.enabled = false;
            CanvasOyun.enabled = true;
            isPlaying = true;

        }
    }
    public void TabScreen()
    {
        Debug.Log("Tab");
        if (!isPlaying)
        {
            StartGame();
            isPlaying = true;
            PlayerAnimator.SetBool("StartingNewLevel", false);
        }
    }
    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.VelreTec.PitPitBall/");
    }
    public void NotificationSee(string Message)
    {
        NotificationCanvas.gameObject.GetComponentInChildren<Text>().text = Message;
        NotificationCanvas.enabled = true;
    }
    public void NotificationClose(float CloseTime)
    {
        // CloseNot is invoked by name after CloseTime seconds of scaled time.
        Invoke("CloseNot", CloseTime);
    }
    void CloseNot()
    {
        NotificationCanvas.enabled = false;
    }
    public void OpenSettingsPanel(string AimToDeclare)
    {
        // Flags are stored as ints with default 1, and any nonzero value reads as true.
        bool MusicOnOffBool = Convert.ToBoolean(PlayerPrefs.GetInt("MusicOnOff", 1));
        bool SoundOnOffBool = Convert.ToBoolean(PlayerPrefs.GetInt("SoundOnOff", 1));
        if (string.Compare(AimToDeclare, "ForStart") == 0)
        {
            // Finds the first object tagged BackMusic; SingletonMuzik keeps only one alive across
            // reloads.
            GameObject BackGroundSound = GameObject.FindGameObjectWithTag("BackMusic");
            // The flag goes straight to mute, so 1, which is also the default, mutes the source
            // and 0 plays it.
            BackGroundSound.GetComponent<AudioSource>().mute = MusicOnOffBool;
            GameObject PitPitBallBall = GameObject.Find("PlayerParent");
            PitPitBallBall.GetComponent<AudioSource>().mute = SoundOnOffBool;
        }
        else if (string.Compare(AimToDeclare, "ForSettings") == 0)
        {
            // The cross images show the same flags that drive mute.
            MusicCrossImage.enabled = MusicOnOffBool; SoundCrossImage.enabled = SoundOnOffBool; SettingsCanvas.enabled = true;
            MainCanvas.enabled = false;
        }
    }
    public void MusicOnOff()
    {
        bool MusicOnOffBool = Convert.ToBoolean(PlayerPrefs.GetInt("MusicOnOff", 1));
        // Flips the stored flag, then refreshes both the settings icons and the live audio mutes.
        MusicOnOffBool = !MusicOnOffBool;
        PlayerPrefs.SetInt("MusicOnOff", (Convert.ToInt32(MusicOnOffBool)));
        OpenSettingsPanel("ForSettings");
        OpenSettingsPanel("ForStart");
    }
    public void SoundOnOff()
    {
        bool SoundOnOffBool = Convert.ToBoolean(PlayerPrefs.GetInt("SoundOnOff", 1));
        SoundOnOffBool = !SoundOnOffBool;
        PlayerPrefs.SetInt("SoundOnOff", (Convert.ToInt32(SoundOnOffBool)));
        OpenSettingsPanel("ForSettings");
        OpenSettingsPanel("ForStart");
    }
    public void CloseSettingsCanvas()
    {
        SettingsCanvas.enabled = false;
        MainCanvas.enabled = true;
    }
    public void CamPosChange()
    {
    }
    void CamPosDecleare()
    {
        switch (PlayerPrefs.GetInt("CamPos", 1))
        {
            case 1:
                break;
            case 0:
                break;
            case -1:
                break;
        }
    }
    void OpenMainButton()
    {
        CanvasMainButton.SetActive(true);
        TouchPosParent.SetActive(true);
        // Enables the touch parent but hides its first child.
        TouchPosParent.transform.GetChild(0).gameObject.SetActive(false);
    }
}
