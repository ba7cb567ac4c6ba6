/*
 * Builds NGUI buttons from prefabs loaded through MHResourceCache. Each factory instantiates a
 * prefab, attaches it under the parent via MHWidget.addChildWithPrefab, and points its UISprite at
 * a sprite in the named atlas. It then sets the UIImageButton state sprites and wires
 * UIButtonMessage to call a method on a target with a string parameter. addClickEventDelegate
 * performs only that last wiring step on an existing object.
 */
using UnityEngine;

///@file MHButton.cs

/** @class MHButton
 *  @brief NGUI button 便捷接口
 */
public class MHButton
{
	public static GameObject buttonWithTexture(GameObject _parent,string _atlasName,string _spriteName,GameObject _target,string _function,string _paramName)
   	{
		UIAtlas atlas = MHResourceCache.getInstance.atlas(_atlasName);
		GameObject btnObj= Object.Instantiate(MHResourceCache.getInstance.load("CommonPrefabNGUI/buttonWithTexture")) as GameObject;
		MHWidget.addChildWithPrefab(_parent,btnObj);
		
		UISprite sprite=btnObj.GetComponent<UISprite>();
		sprite.atlas = atlas;
		// Sprites follow a suffix convention: for _spriteName "play", the idle and hover states
		// use "play_n" and the pressed state uses "play_p", so the atlas must hold both.
		sprite.spriteName = _spriteName+"_n";
		sprite.depth = 0;
		sprite.MakePixelPerfect();
		
		UIImageButton imgbtn = btnObj.GetComponent<UIImageButton>();
		imgbtn.normalSprite = _spriteName+"_n";
		imgbtn.hoverSprite = _spriteName+"_n";
		imgbtn.pressedSprite = _spriteName+"_p";
		
		UIButtonMessage btnMsg=btnObj.GetComponent<UIButtonMessage>();
		btnMsg.target = _target;
		btnMsg.functionName = _function;
		btnMsg.mParam = _paramName;
		
		return btnObj;
   	}
	
	public static GameObject buttonWithSingleTexture(GameObject _parent,string _atlasName,string _spriteName,GameObject _target,string _function,string _paramName)
   	{
		UIAtlas atlas = MHResourceCache.getInstance.atlas(_atlasName);
		GameObject btnObj= Object.Instantiate(MHResourceCache.getInstance.load("CommonPrefabNGUI/buttonWithSingleTexture")) as GameObject;
		MHWidget.addChildWithPrefab(_parent,btnObj);
		
		UISprite sprite=btnObj.GetComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = _spriteName;
		sprite.depth = 0;
		sprite.MakePixelPerfect();
		
		UIImageButton imgbtn = btnObj.GetComponent<UIImageButton>();
		// One sprite serves every state, so pressing gives no image change.
		imgbtn.normalSprite = _spriteName;
		imgbtn.hoverSprite = _spriteName;
		imgbtn.pressedSprite = _spriteName;
		
		UIButtonMessage btnMsg=btnObj.GetComponent<UIButtonMessage>();
		btnMsg.target = _target;
		btnMsg.functionName = _function;
		btnMsg.mParam = _paramName;
		
		return btnObj;
   	}
	
	public static void addClickEventDelegate(GameObject _target,string _function,string _paramName)
	{
		UIButtonMessage btnMsg=_target.GetComponent<UIButtonMessage>();
		// The message goes back to _target itself, and the object must already carry a
		// UIButtonMessage, or GetComponent yields null and this assignment throws.
		btnMsg.target = _target;
		btnMsg.functionName = _function;
		btnMsg.mParam = _paramName;
	}
}
