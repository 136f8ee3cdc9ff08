/*
 * Runs the level selection screen: it unlocks level buttons up to the saved progress, highlights
 * the stored choice and passes the picked level on to vehicle selection. The chosen index is kept
 * both in PlayerPrefs and in the static Currentlevel, which GameManager compares with MaxPlayed
 * when a level is finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public GameObject[] LevelBtns;
    public GameObject[] ControlBtns;
    public GameObject[] LvlBtnSelector;
    public GameObject LoadingBg;
    public GameObject ControlsMenu;

    public static int Currentlevel = 0;
    
    private void Awake()
    {

        // On the first run, when the marker key is absent, every saved preference is wiped and the
        // marker is set, so this reset happens only once per install.
        if (!PlayerPrefs.HasKey("abcd"))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("abcd", 1);
        }
    }

    private void Start()
    {
        SoundManager.Instance.PlayBG(SoundManager.Instance.MMSound, 0.5f);
        
        // Gameplay leaves time slowed when its panels are shown, so normal speed is restored here.
        Time.timeScale = 1f;
        UpdatGui();
        if (PlayerPrefs.GetInt("IsSoundOn", 1) == 0)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }

    void Update()
    {

    }

    void BackToMainOriginal()
    {
        AdsManager.Instance.ShowUnityVungleFB_IntersitialAds();
        SceneManager.LoadScene("MainMenu");
    }

    public void BackToMain()
    {
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
        BackToMainOriginal();
    }

    void BackTolevelsOriginal()
    {
        ControlsMenu.SetActive(false);
    }

    public void BackTolevels()
    {
        BackTolevelsOriginal();
    }

    public void NextToGp()
    {
       
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
        SceneManager.LoadScene("VehicleSelection");
    }

    public void SelectLevel(int LevelIndex)
    {
        SetSelector();
        Currentlevel = LevelIndex;
        PlayerPrefs.SetInt("LevelIndex", LevelIndex);
        NextToGp();
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }

    public void ControlIndex(int index)
    {
        PlayerPrefs.SetInt("ControlIndex", index);
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }

    public void UpdatGui()
    {
        SetSelector();
        foreach (GameObject obj in LevelBtns)
        {
            obj.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        // Buttons 0 through MaxPlayed become usable; with MaxPlayed 2 that is the first three
        // buttons. LevelBtns needs at least MaxPlayed plus one entries.
        for (int i = 0; i < PlayerPrefs.GetInt("MaxPlayed") + 1; i++)
        {
            LevelBtns[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        LevelBtns[0].GetComponent<UnityEngine.UI.Button>().enabled = true;
        LvlBtnSelector[PlayerPrefs.GetInt("LevelIndex",0)].SetActive(true);

    }

    void SetSelector()
    {
        foreach (GameObject obj in LvlBtnSelector)
        {
            obj.SetActive(false);
        }
        // Shows only the highlight for the stored LevelIndex, which defaults to 0 when none is
        // saved.
        LvlBtnSelector[PlayerPrefs.GetInt("LevelIndex", 0)].SetActive(true);
    }

    public void OtherGameLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id="+"com.example.othergame");
    }
}
