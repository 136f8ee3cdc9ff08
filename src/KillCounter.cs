using UnityEngine;

public class KillCounter : MonoBehaviour
{

    bool Finished;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.WarChatters();
        Finished = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Needs at least one child. A first child named "AllKilled" signals completion, and
        // Finished makes it fire only once.
        if(transform.GetChild(0).name == "AllKilled" && !Finished)
        {
            Finished = true;
            if(GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().enabled = false;
            }
            GameManager.Instance.OnLevelComplete();
        }
    }
}
