using UnityEngine;

/// <summary>The talk window (吹き出し): goParrent is the window, uilText its text.</summary>
public class C_TalkObj : MonoBehaviour {
	public GameObject goParrent;
	public UILabel uilText;

	void Awake() {
		goParrent = gameObject;
		GameObject goText = new GameObject("Talk");
		goText.transform.SetParent(transform);
		uilText = goText.AddComponent<UILabel>();
	}

	public void setTalk(string strText) {
		goParrent.SetActive(true);
		uilText.text = strText;
	}
}
