using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sweeps a highlight along the arrow segments in Rend, one segment at a time.
/// </summary>
public class BlinkingArrow : MonoBehaviour
{

    public Material[] Arrowmat;
    public Renderer[] Rend;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BlinkArrow());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Every 0.2 s the next renderer gets Arrowmat[1] and the one before it goes back to
    /// Arrowmat[0]. Arrowmat needs at least two entries.
    /// </summary>
    IEnumerator BlinkArrow()
    {
        yield return new WaitForSeconds(.2f);
        for(int i = 0;i<Rend.Length;i++)
        {
            if(i != 0)
            {
                Rend[i - 1].material = Arrowmat[0];
            }
            Rend[i].material = Arrowmat[1];
            yield return new WaitForSeconds(.2f);


        }
        // Darkens the last segment and restarts itself, so the sweep repeats while this object is
        // active.
        Rend[Rend.Length - 1].material = Arrowmat[0];
        StartCoroutine(BlinkArrow());
    
    }
}
