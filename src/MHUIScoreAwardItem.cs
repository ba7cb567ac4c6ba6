/*
 * Shows the award count as "x" plus Number and picks the icon and background by award type;
 * unknown types get the gold look.
 */
using UnityEngine;

public class MHUIScoreAwardItem : MHGameObject {

	public UILabel mNumberLab;
	public UISprite mIconSp;
	public UIInfo.TaskScoreAwardNode mTaskScoreAwardNode;
	public UISprite mPropBgSp;
	
	public void updateItem() {
		mNumberLab.text = "x" + mTaskScoreAwardNode.Number;
		switch (mTaskScoreAwardNode.Type) {
		case "Gold":
			mIconSp.spriteName = "gold_icon";
			mIconSp.MakePixelPerfect();
			mPropBgSp.spriteName = "prop_bg";
			break;
		case "Qian":
			mIconSp.spriteName = "car_icon";
			mIconSp.MakePixelPerfect();
			mPropBgSp.spriteName = "prop_bg_2";
			break;
		case "Fuhuo":
			mIconSp.spriteName = "revive_icon";
			mIconSp.MakePixelPerfect();
			mPropBgSp.spriteName = "prop_bg_2";
			break;
		default:
			mIconSp.spriteName = "gold_icon";
			mIconSp.MakePixelPerfect();
			mPropBgSp.spriteName = "prop_bg";
			break;
		}
	} 
}
