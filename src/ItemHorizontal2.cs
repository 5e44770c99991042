using UnityEngine;
using UnityEngine.UI;
using OneP.InfinityScrollView;
using OneP.Samples;

public class ItemHorizontal2 : InfinityBaseItem {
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
		// Shows a one-based number, so index 0 displays 1.
		text.text = (Index +1).ToString();
	}

	public void OnClick(){
		// Passes the same one-based number that the label shows.
		SingletonMono<Sample2>.Instance.OnClickItem(Index + 1);
	}
}
