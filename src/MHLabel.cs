using UnityEngine;

/// <summary>
/// 创建文字
/// </summary>
public class MHLabel
{
	// NGUI 的文字大小即缩放
	public static UILabel labelWithSize(GameObject _parent, string _text, int _size, UIWidget.Pivot _pivot)
	{
		UILabel label = MHWidget.addChild<UILabel>(_parent);
		label.pivot = _pivot;
		label.text = _text;
		label.transform.localScale = new Vector3(_size, _size, 1);
		return label;
	}
}
