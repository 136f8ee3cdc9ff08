using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeliCopterTrigger : MonoBehaviour
{
    public string MsgStr;
    public Transform Helicopter;
    public GameObject[] ObjToOff;
    public GameObject[] ObjToOn;
    public GameObject lastEnemies;
    public GameObject LastCamera;
    public int time;
    bool PlayerEntered;
    bool PrisonerEntered;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The sequence starts only while both the Player and Prisoner flags are set. Starting clears
    /// the Prisoner flag, as the prisoner has boarded, so it runs once. Each exit clears its own
    /// flag.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            PlayerEntered = true;
        }
        if(other.tag == "Prisoner")
        {
            PrisonerEntered = true;
            other.gameObject.SetActive(false);
        }
        if(PrisonerEntered && PlayerEntered)
        {
            StartCoroutine(winningCor());
            PrisonerEntered = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerEntered = false;
        }
        if (other.tag == "Prisoner")
        {
            PrisonerEntered = false;
        }
    }
    /// <summary>
    /// ShowMessage drops the time scale until OkObj is pressed. Both scaled waits below are
    /// therefore held until the message is dismissed: first 6 s before the helicopter moves, then
    /// `time` seconds before completion.
    /// </summary>
    IEnumerator winningCor()
    {
        foreach(GameObject obj in ObjToOff)
        {
            obj.SetActive(false);
        }
        foreach(GameObject obj in ObjToOn)
        {
            obj.SetActive(true);
        }
        InstructionSystem.instance.ShowMessage(MsgStr);
        LastCamera.SetActive(true);
        lastEnemies.SetActive(true);
        yield return new WaitForSeconds(6.0f);
        Helicopter.GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().move = true;
        yield return new WaitForSeconds(time);
        GameManager.Instance.OnLevelComplete();

    }
}
