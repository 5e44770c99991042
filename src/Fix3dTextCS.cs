using UnityEngine;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour {
	
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	
	// Use this for initialization
	void Start() {
		// Runs once at Start, so later changes to text are never reshaped.
		this.gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text , tashkeel , hinduNumbers);
	}
	
	void Update () {
		// nothing to do here
	}
}
