/*
 * Drives the main menu: it applies the saved sound setting on start and routes every menu button
 * through OnButtonClick by the string each button passes. Sound state is kept in the IsSoundOn
 * preference, which defaults to on. Which of the two sound buttons is visible mirrors that state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class MainMenu : MonoBehaviour
{
    public GameObject LoadingImg;
    public GameObject SoundOnBtn;
    public GameObject SoundOffBtn;
    public GameObject QuitDialogue; 

    void Start()
    {

        // Time may still be slowed from gameplay, so normal speed is restored.
        Time.timeScale = 1f;

        if (PlayerPrefs.GetInt("IsSoundOn", 1) == 0)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }


        SoundManager.Instance.PlayBG(SoundManager.Instance.MMSound, 0.5f);


        AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
        AdsManager.Instance.ShowAdmobSmallBannerTopRight();

    }

    void Update()
    {
       
    }

    public void Quit()
    {
        QuitDialogue.SetActive(true);
    }

    public void OnButtonClick(string BtnType)
    {
        switch (BtnType)
        {
            case "SoundOn":
                // Only turning sound off saves preferences at once; turning it on relies on
                // PlayerPrefs being saved later.
                PlayerPrefs.SetInt("IsSoundOn", 1);
                AudioListener.pause = false;
                SoundOnBtn.SetActive(false);
                SoundOffBtn.SetActive(true);
                SoundManager.Instance.PlayBG(SoundManager.Instance.MMSound, 0.5f);
                break;

            case "SoundOff":
                PlayerPrefs.SetInt("IsSoundOn", 0);
                PlayerPrefs.Save();
                AudioListener.pause = true;
                SoundOnBtn.SetActive(true);
                SoundOffBtn.SetActive(false);
                break;

            case "Play":
                SceneManager.LoadScene("LevelSelection");
                break;



            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id="+ "com.example.thisgame");
                break;

            case "MoreApps":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

            case "Link1":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.linkedgame");
                break;

            case "Quit":
                Quit();
                break;

            case "YesQuit":
               
                // YesQuit is reached from the confirmation dialog that Quit opens; DontQuit closes
                // that dialog again.
                Application.Quit();
                break;

            case "DontQuit":
                QuitDialogue.SetActive(false);
                break;
            case "NoAds":
                Debug.Log("NoAds");
                PlayerPrefs.SetInt("AdsOn", 1);
                break;
            default:
                break;

        }
        // The click sound plays for every button type, including unmatched ones.
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }
}
