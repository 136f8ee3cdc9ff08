using UnityEngine;

public class KillcounterWave : MonoBehaviour
{
    bool Finished;
    public GameObject NextWave;
    public string Str;
    // Start is called before the first frame update
    void Start()
    {
        // NextWave must be assigned and stays hidden until this wave ends.
        NextWave.SetActive(false);
        Finished = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Same child-name signal as KillCounter. It fires once, showing Str and enabling NextWave.
        if (transform.GetChild(0).name == "AllKilled" && !Finished)
        {
            Finished = true;
            InstructionSystem.instance.ShowMessage(Str);
            NextWave.SetActive(true);
        }
    }
}
