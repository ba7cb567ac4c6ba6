// Stand-in for NGUI (the UI plug-in): widgets that keep their values, called members only.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public int depth;
	public Pivot pivot = Pivot.Center;
	// No art sizes here: the widget keeps its scale.
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas { get; set; }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UIAtlas : MonoBehaviour { }

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked, isChecked;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
}

/// <summary>On a tap, sends functionName to target (its own object when none), with the button's object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public string mParam;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UICamera : MonoBehaviour { }

/// <summary>The frame's time, unscaled, so that it runs while the game is paused.</summary>
public static class Realtime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

static public class NGUITools
{
	static public void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
