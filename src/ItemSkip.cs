using UnityEngine;
using OneP.Samples;

public class ItemSkip : MonoBehaviour {
	public string skipName;

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClickSkipItem(){
		// Sends this item's skipName unchanged to the Sample3 instance.
		SingletonMono<Sample3>.Instance.OnClickSkipItem(this.skipName);
	}
}
