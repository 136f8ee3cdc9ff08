/*
 * Shows objective messages in a panel, either typed out one character at a time while the game is
 * nearly paused, or set at once without pausing. ShowMessage starts the typing, and OkObj
 * dismisses the panel and restores normal time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class InstructionSystem : MonoBehaviour
{
    public static InstructionSystem instance;
    public GameObject ObjectiveBg;
    public Text ObjText;
    bool printObj;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        if (instance == null)
        {
            instance = this;
        }
        printObj = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator ObjCor(string Str)
    {
        Time.timeScale = 0.0000001f;
        ObjText.text = "";
        ObjectiveBg.SetActive(true);
        for (int i=0;i<Str.Length;i++)
        {
            if (printObj)
            {
                ObjText.text += Str[i];
                // Real-time waits are needed because time is nearly frozen; a 20 character message
                // takes about two seconds to type.
                yield return new WaitForSecondsRealtime(.1f);
                
            }
            else
            {
                break;
            }
        }
        printObj = false;

    }

    public void OkObj()
    {
        Time.timeScale = 1f;
        printObj = false;
        ObjText.text = "";
        GameManager.Instance.ShowHideCrossHair(true);
        ObjectiveBg.SetActive(false);
    }

    public void ShowMessage(string Str)
    {
        Time.timeScale = 0.0000001f;
        printObj = true;
        // Stops any message still being typed, so two messages never write into the text at once.
        StopAllCoroutines();
        StartCoroutine(ObjCor(Str));
    }
    public void NoDelayMessage(string Str)
    {
        GameManager.Instance.ShowHideCrossHair(false);
        ObjText.text = "";
        ObjText.text = Str;
        ObjectiveBg.SetActive(true);
    }
}
