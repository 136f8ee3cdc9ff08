using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The VehicleSelection scene: the player's chosen look, which GameManager reads as CarIndex.
/// </summary>
public class VehicleSelection : MonoBehaviour
{
    public void SelectVehicle(int index)
    {
        PlayerPrefs.SetInt("CarIndex", index);
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
        SceneManager.LoadScene("GamePlay");
    }
}
