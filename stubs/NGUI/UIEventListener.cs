// Stand-in for NGUI's UIEventListener: what makes an object clickable. The host calls Click
// when the player taps the object.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go) {
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	public void Click() {
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}
