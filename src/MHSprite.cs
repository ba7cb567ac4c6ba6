using UnityEngine;

/// <summary>
/// 用图集创建精灵
/// </summary>
public class MHSprite
{
	public static UISprite spriteWithTexture(GameObject _parent, string _atlasPath, string _spriteName)
	{
		UISprite sprite = MHWidget.addChild<UISprite>(_parent);
		sprite.atlas = (MHResourceCache.getInstance.load(_atlasPath) as GameObject).GetComponent<UIAtlas>();
		sprite.spriteName = _spriteName;
		sprite.MakePixelPerfect();
		return sprite;
	}
}
