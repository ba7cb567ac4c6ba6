/*
 * Sets the tip text and stretches the background's x scale to the given length, keeping its y and
 * z.
 */
using UnityEngine;

public class MHUIRewardsTips : MHGameObject {
	public UILabel mTipsLab;
	public UISprite mBgSp;
	
	public void init(string _tips,float _bgLength) {
		mTipsLab.text = _tips;
		mBgSp.gameObject.transform.localScale = new Vector3(_bgLength, mBgSp.gameObject.transform.localScale.y,mBgSp.gameObject.transform.localScale.z);
	}
}
