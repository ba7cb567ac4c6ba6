// Stand-in for NGUI (the UI plug-in): widgets that keep their values, called members only.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

static public class NGUITools
{
	static public void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
