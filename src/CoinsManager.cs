using UnityEngine;

/// <summary>
/// Keeps the player's coin total in PlayerPrefs "Coins". One instance, created in the first scene
/// and kept across scene loads.
/// </summary>
public class CoinsManager : MonoBehaviour
{
    public static CoinsManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void AddCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
    }
}
