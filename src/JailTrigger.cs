/*
 * When the Player enters, removes the prisoner's minimap marker, shows MsgStr, plays the follow-me
 * sound and toggles two object lists. Prisoner must carry a bl_MiniMapItem component.
 */
using UnityEngine;

public class JailTrigger : MonoBehaviour
{
    public string MsgStr;
    public GameObject[] ObjToOff;
    public GameObject[] ObjToOn;
    public GameObject  Prisoner;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Prisoner.GetComponent<bl_MiniMapItem>().DestroyItem(true);

            InstructionSystem.instance.ShowMessage(MsgStr);
            SoundManager.Instance.PlayBtnClick(SoundManager.Instance.FollowMe);
            foreach (GameObject obj in ObjToOn)
            {
                obj.SetActive(true);
            }
            foreach (GameObject obj in ObjToOff)
            {
                obj.SetActive(false);
            }
        }
    }
}
