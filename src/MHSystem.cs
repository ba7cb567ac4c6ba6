using UnityEngine;

/// <summary>
/// 屏幕相对设计尺寸（640x960 竖屏）的缩放
/// </summary>
public class MHSystem
{
	public const float mDESIGN_WIDTH = 640f;
	public const float mDESIGN_HEIGHT = 960f;

	public static float getWScale() { return Screen.width / mDESIGN_WIDTH; }
	public static float getHScale() { return Screen.height / mDESIGN_HEIGHT; }

	// 界面按高度缩放，宽度要除以它才不变形
	public static float getWHScale() { return getHScale() / getWScale(); }
}
