// Stand-ins for NGUI's tweens: they hold their settings; nothing is animated on screen.
using UnityEngine;

public class UITweener : MonoBehaviour {
	public float duration = 1f;
	public bool bReverse;

	public void PlayReverse() {
		bReverse = true;
		enabled = true;
	}

	/// <summary>
	/// Only clears bReverse here; NGUI's ResetToBeginning also rewinds the tween to its start.
	/// </summary>
	public void ResetToBeginning() {
		bReverse = false;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
}

public class TweenPosition : UITweener {
}

public class TweenColor : UITweener {
}

public class TweenRotation : UITweener {
}

public class UIButtonColor : MonoBehaviour {
}
