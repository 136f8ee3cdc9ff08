/*
 * A one-shot Player trigger that shows a message, reveals the next trigger in a chain and can
 * complete the level. Start hides NextInst so only the current step is live. Entering deactivates
 * this object, so it fires once.
 */
using UnityEngine;

public class InstructionCollider : MonoBehaviour
{
    public string MsgStr;
    public GameObject NextInst;
    public GameObject Glow;
    public bool IsCompTrigger;

    // Start is called before the first frame update
    void Start()
    {
        if(NextInst != null)
        {
            NextInst.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {


        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {


            InstructionSystem.instance.ShowMessage(MsgStr);
            GameManager.Instance.ShowHideCrossHair(false);
            if(NextInst != null)
            {
                NextInst.SetActive(true);
            }
            if (IsCompTrigger)
            {
                GameManager.Instance.OnLevelComplete();
                IsCompTrigger = false;
            }
            gameObject.SetActive(false);
        }
    }

}
