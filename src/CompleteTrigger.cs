using UnityEngine;

public class CompleteTrigger : MonoBehaviour
{
    bool CheckAllFinished;
    bool IsCompleted;
    // Start is called before the first frame update
    void Start()
    {
        NextLevel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Requires at least one child, whose name acts as the all-killed signal.
        if(CheckAllFinished && !IsCompleted && transform.GetChild(0).name == "Allkilled")
        {
            IsCompleted = true;
            GameManager.Instance.OnLevelComplete();
        }
    }

    /// <summary>
    /// Only the Player tag counts, and only while CheckAllFinished is false. Entering hides the
    /// first child, completes the level at once and sets CheckAllFinished, so later entries do
    /// nothing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !CheckAllFinished)
        {
            Debug.Log("LevelCompleted");
            transform.GetChild(0).gameObject.SetActive(false);
            GameManager.Instance.OnLevelComplete();
            CheckAllFinished = true;
        }
    }

    public GameObject NextLevel;
}
