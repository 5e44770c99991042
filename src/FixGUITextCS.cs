using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour {
	
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	
	// Use this for initialization
	void Start() {
		// Shaped only once at Start, so later edits to text stay unfixed on screen.
		this.gameObject.GetComponent<Text>().text = ArabicFixer.Fix(text , tashkeel , hinduNumbers);
	}

	
	// Update is called once per frame
	void Update () {
		// nothing to do here
	}
}
