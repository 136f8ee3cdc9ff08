using UnityEngine;
using DG.Tweening;

public class MovingMessgae : MonoBehaviour {
	private string str;
	// Use this for initialization
	void Start () {
		
		// Requires a first child holding a Text component, otherwise this throws.
		str = transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
