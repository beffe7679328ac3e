// Stand-ins for NGUI's widgets. A renderer is not rebuilt: a sprite prints the name it is given and
// a label its new text, while they are on screen.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int depth;
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UISprite : UIWidget {
	string strSprite = string.Empty;

	public string spriteName {
		get { return strSprite; }
		set {
			strSprite = value;
			if (gameObject.activeInHierarchy) {
				System.Console.WriteLine("[sprite] " + gameObject.name + ": " + value);
			}
		}
	}
}

public class UILabel : UIWidget {
	string strText = string.Empty;

	public string text {
		get { return strText; }
		set {
			strText = value;
			if (value != string.Empty && gameObject.activeInHierarchy) {
				System.Console.WriteLine("[" + gameObject.name + "] " + value);
			}
		}
	}
}
