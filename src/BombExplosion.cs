/*
 * Counts down a bomb timer on screen and, when it runs out, swaps scene objects, pushes two bodies
 * apart and completes the level. Start sets the countdown from TotalTime and launches the sequence
 * coroutine. Update only drives the displayed number, while the coroutine does its own TotalTime
 * wait, so the two run side by side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombExplosion : MonoBehaviour
{

    public GameObject[] ObjToOff;
    public GameObject[] ObjToOn;
    public GameObject[] Explodables;
    public Text PrgText;
    bool TimeTicking;
    public int TotalTime;
    float counterTime;

    // Start is called before the first frame update
    void Start()
    {
        counterTime = TotalTime;
        TimeTicking = true;
        StartCoroutine(explodeCor());
    }

    // Update is called once per frame
    void Update()
    {
        if(TimeTicking)
        {
            if (counterTime >= 0)
            {
                counterTime -= Time.deltaTime;
            }
            else
            {
                TimeTicking = true;
                counterTime = 0;
            }
            // Shows the remaining seconds rounded up, so 4.3 seconds left reads 5.
            PrgText.text = "" + Mathf.CeilToInt(counterTime);
        }
        
        
    }

    IEnumerator explodeCor()
    {
        InstructionSystem.instance.NoDelayMessage("GetAway....!!!");
        yield return new WaitForSeconds(TotalTime);
        foreach(GameObject obj in ObjToOn)
        {
            obj.SetActive(true);
        }
        foreach(GameObject obj in ObjToOff)
        {
            obj.SetActive(false);
        }
        // Explodables needs at least two entries with Rigidbody components; they are pushed in
        // opposite directions along the x axis.
        Explodables[0].GetComponent<Rigidbody>().AddForce(Vector3.right * 700);
        Explodables[1].GetComponent<Rigidbody>().AddForce(Vector3.left * 700);
        InstructionSystem.instance.NoDelayMessage("What a brave soldier you are Bravo.....");
        yield return new WaitForSeconds(10.0f);
        GameManager.Instance.OnLevelComplete();


    }
}
