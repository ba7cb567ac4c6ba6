/*
 * Sets a reward slot's icon and its "type*number" label from a turntable entry, choosing the
 * sprite by reward type.
 */
using UnityEngine;

public class MHUILuckdrawRewardItem : MHGameObject
{
    public UISprite mIconSp;

    public UILabel mLabel;

    public void init(UIInfo.LuckTurntableNode _ltn)
    {
        switch (_ltn.Type)
        {
            case "补签卡":
                mIconSp.spriteName = "buqian";
                mLabel.text = _ltn.Type + "*" + _ltn.Number;
                break;
            case "金币":
                // Gold icons exist for 5000 and 6666. Any other gold amount uses the "8888"
                // sprite.
                if(_ltn.Number.Equals("5000")){
                    mIconSp.spriteName = "5000";
                }else if(_ltn.Number.Equals("6666")){
                    mIconSp.spriteName = "6666";
                }else{
                    mIconSp.spriteName = "8888";
                }
                mLabel.text = _ltn.Type + "*" + _ltn.Number;
                break;
            case "随机起始道具":
                mIconSp.spriteName = "prop";
                mLabel.text = _ltn.Type + "*" + _ltn.Number;
                break;
            case "复活币":
                mIconSp.spriteName = "fuhuobi";
                mLabel.text = _ltn.Type + "*" + _ltn.Number;
                break;
            case "天使碎片":
                mIconSp.spriteName = "angel_piece";
                mLabel.text = _ltn.Type + "*" + _ltn.Number;
                break;
            case "恶魔碎片":
                mIconSp.spriteName = "devil_piece";
                mLabel.text = _ltn.Type + "*" + _ltn.Number;
                break;
            // An unknown type leaves the icon and label unchanged, but the sprite is still resized
            // below.
            default:
                break;
        }
        // Sizes the widget to the pixel size of the sprite just chosen.
        mIconSp.MakePixelPerfect();
    }
}
