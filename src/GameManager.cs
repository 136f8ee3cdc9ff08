/*
 * Runs one gameplay scene: it shows the chosen level and car colour, places the player, and drives
 * the complete, failed and pause screens. Other scripts reach it through the static Instance and
 * call OnLevelComplete or OnLevelFailed. Each of these starts a coroutine that hides the
 * crosshair, raises a result panel, nearly freezes time and shows ads and music. Level and car
 * choices come from PlayerPrefs keys written by the selection screens. Finishing a level raises
 * MaxPlayed, which LevelSelection uses to unlock buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameObject LevelCompletedBg;
    public GameObject LevelFailedBg;
    public GameObject LevelPausedBg;
    public GameObject LoadingBg;
    public GameObject Adpanel;

    public GameObject ScoreCanvas;

    
    public GameObject PlayerCar;
    public GameObject[] AllCars;
    public Transform PlayerPos;
    public GameObject[] Levels;
    public string[] ObjStr;
    public Text ObjText;
    public Text CoinsText;
    public Text AdPanelText;
    public Text GPCoinsText;
    public int[] PlayerInitialSpeed;
    public Renderer PlayerRend;

    public ThirdPersonCamera CamScript;

    public Material[] PlayerMat;

    bool isComp;
    /// <summary>
    /// Set by OnLevelFailed; once it is true, OnLevelComplete does nothing, so a failed run cannot
    /// also complete.
    /// </summary>
    bool IsFailed;
    public int levelScore;

    void Start()
    {
        levelScore = 0;
        SoundManager.Instance.PlayGoGo(SoundManager.Instance.Go);
        IsFailed = false;
        // The stored LevelIndex picks the objective text here and the level object below, so
        // ObjStr and Levels need an entry for it; CarIndex likewise picks the player's material.
        InstructionSystem.instance.ShowMessage(ObjStr[PlayerPrefs.GetInt("LevelIndex")]);
        PlayerRend.material = PlayerMat[PlayerPrefs.GetInt("CarIndex")];
        if (Instance == null)
        {
            Instance = this;
        }
        Setlevel();
        // Each level object carries a child named PlayerPos whose position and rotation become the
        // player car's spawn pose.
        PlayerPos = Levels[PlayerPrefs.GetInt("LevelIndex")].transform.Find("PlayerPos");
        PlayerCar.transform.position = PlayerPos.position;
        PlayerCar.transform.rotation = PlayerPos.rotation;
        SoundManager.Instance.PlayBG(SoundManager.Instance.GPSound,0.5f);
        if(PlayerPrefs.GetInt("Removeads")==0)
        {
        }
        AudioListener.pause = false;
        AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
        AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
    }

    public void HideCrossHair()
    {
        CamScript.IsCrosshairEnabled = false;
    }

    public void ShowHideCrossHair(bool IsShowing)
    {
        CamScript.IsCrosshairEnabled = IsShowing;
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnLevelComplete()
    {
        if (!IsFailed)
        {
            StartCoroutine(CompleteCor());
        }
    }

    IEnumerator CompleteCor()
    {
        ShowHideCrossHair(false);
        yield return new WaitForSecondsRealtime(0f);
        // Progress grows only when the finished level is the furthest one reached and is below 14.
        // Finishing level 3 with MaxPlayed 3 sets it to 4, while replaying level 1 leaves it
        // unchanged.
        if (LevelSelection.Currentlevel == PlayerPrefs.GetInt("MaxPlayed") && LevelSelection.Currentlevel < 14)
        {
            PlayerPrefs.SetInt("MaxPlayed", PlayerPrefs.GetInt("MaxPlayed")+1);
        }
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdPanelText.text = "Level Completed";
            StartCoroutine(AdsCor(1));
        }
        LevelCompletedBg.SetActive(true);
        // Time is slowed almost to a stop rather than set to zero, so waits that run after this
        // point use real time.
        Time.timeScale = 0.00001f;
        CoinsText.text = "" + levelScore;
        AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
        AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        SoundManager.Instance.PlayBG(SoundManager.Instance.LevelComplete,0.5f);
    }

    public void OnLevelFailed()
    {
        IsFailed = true;
        StartCoroutine(FailedCor());
    }

    IEnumerator FailedCor()
    {
        ShowHideCrossHair(false);
        // This wait is in scaled time and passes before the slowdown, giving 1.5 seconds of play
        // after the failure.
        yield return new WaitForSeconds(1.5f);
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdPanelText.text = "Level Failed";
            StartCoroutine(AdsCor(2));
        }
        Time.timeScale = 0.00001f;
        LevelFailedBg.SetActive(true);
        SoundManager.Instance.PlayBG(SoundManager.Instance.LevelFail,0.5f);
        // After the slowdown a scaled 1.5 second wait would last 150000 real seconds, so real time
        // is used here.
        yield return new WaitForSecondsRealtime(1.5f);
        AdsManager.Instance.ShowLevelFailedAds();
        AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();
    }

    public void OnButtonClick(string Type)
    {
        // Type is the string each UI button passes; an unmatched string changes nothing but still
        // plays the click sound below.
        switch (Type)
        {
            case "OkObj":
                Time.timeScale = 1f;
                StopCoroutine("ObjCor");
                break;

            case "Pause":
                // Pausing mutes all audio and slows time; Resume undoes both, hides the panel and
                // shows the crosshair again.
                AudioListener.pause = true;
                AdPanelText.text = "Level Paused";
                StartCoroutine(AdsCor(0));
                LevelPausedBg.SetActive(true);
                Time.timeScale = 0.00001f;
                AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
                AdsManager.Instance.ShowAdmobSmallBannerTopRight();
                AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
                break;

            case "Restart":
                LoadingBg.SetActive(true);
                SceneManager.LoadScene("GamePlay");

                AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
                AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
                break;



            case "Resume":
                ShowHideCrossHair(true);
                AudioListener.pause = false;
                Time.timeScale = 1f;
                LevelPausedBg.SetActive(false);
                AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
                AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
                break;

            case "MainMenu":
                LoadingBg.SetActive(true);
                SceneManager.LoadScene("Splash");
                AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
                AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
                break;

            case "Next":
                SceneManager.LoadScene("LevelSelection");
                AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
                AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
                break;
        }
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }


    /// <summary>
    /// Hides every level and then shows only the stored one; all car objects are hidden as well.
    /// </summary>
    void Setlevel()
    {
        foreach(GameObject obj in Levels)
        {
            obj.SetActive(false);
        }
        Levels[PlayerPrefs.GetInt("LevelIndex")].SetActive(true);
        foreach(GameObject car in AllCars)
        {
            car.SetActive(false);
        }
        
    }

    IEnumerator AdsCor(int index)
    {

        yield return new WaitForSecondsRealtime(.3f);

    }

    public void revive()
    {
        Time.timeScale = 1;
    }
    /// <summary>
    /// Adds the coins to the saved total and spawns a "+n" popup under the score canvas. The popup
    /// keeps its prefab layout because world position is not kept. The coins are also added to
    /// levelScore, which the complete panel shows.
    /// </summary>
    public void GPcoinsMethod(int coins)
    {
        CoinsManager.Instance.AddCoins(coins);
        Text coinsPopup = Instantiate(GPCoinsText, Vector3.zero, Quaternion.identity);
        coinsPopup.transform.SetParent(ScoreCanvas.transform,false);
        coinsPopup.text = "+"+coins;
        levelScore += coins;
    }
}
