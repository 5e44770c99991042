using UnityEngine;
using UnityEngine.UI;
using OneP.InfinityScrollView;
using OneP.Samples;

public class InfinityItemColor : InfinityBaseItem {
	public Image image;
	public Text text;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 初始化 每个item
	/// </summary>
	/// <param name="_infinity">无限滚动的本类</param>
	/// <param name="_index">index</param>
	public override void Reload(InfinityScrollView _infinity, int _index){
		base.Reload(_infinity,_index);
		// Labels are one-based: index 0 shows Item_1.
		text.text = "Item_" + (Index +1);
		// Colors alternate by index so neighbouring rows differ. Both branches set the color
		// because items are reused.
		if(_index % 2 == 0){
			text.color = new Color(1,0.9f,1,1);
		}else{
			text.color = new Color(0.5f,0.9f,1,1);
		}
	}

	public void OnClick(){
		SingletonMono<Sample1>.Instance.OnClickItem(Index + 1);
	}
}
