// Plain stand-ins for the NGUI widgets, which can't be had here: they hold their values and draw
// nothing.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UI2DSprite : MonoBehaviour {
	public Sprite sprite2D;
}

public class TweenScale : MonoBehaviour {
	public void PlayForward() {
	}

	public void ResetToBeginning() {
	}
}
