using UnityEngine;

/// <summary>The zoomed view of an item (ZmItem_&lt;item&gt;), with its close button "batu".</summary>
public class GC_ItemManager : MonoBehaviour {
	public GameObject goZmItem;

	public void setZmItem(string strItemName) {
		Destroy(goZmItem);
		goZmItem = Instantiate(Resources.Load<GameObject>("Item/ZmItem_" + strItemName));
	}
}
