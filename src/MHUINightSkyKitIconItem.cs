/*
 * Shows one owned character in the wing-binding picker and, when clicked, binds the wing set
 * mWingId to that character in the saved player info. init shows the equipped marker when
 * mIsSelect is set and picks the icon sprite from a fixed table of five character ids. Clicking an
 * already selected icon only closes the picker. Otherwise the set is rebound and saved, the picker
 * is closed and the night sky kit view is refreshed.
 */
using UnityEngine;
using System.Collections;

public class MHUINightSkyKitIconItem : MHGameObject
{
	public UISprite mEquipedSp;
	public UISlicedSprite mIconSp;
		
	public string mCharacterId;
	public bool mIsSelect;
	public string mWingId;
	
	// 初始化
	public void init ()
	{
		if ( mIsSelect ) {
			mEquipedSp.enabled = true;
		} else {
			mEquipedSp.enabled = false;
		}
		
		// An id outside these five leaves the sprite as it was.
		if ( mCharacterId.Equals ( "5000" ) ) {
			mIconSp.spriteName = "select_meiqi";
		} else if ( mCharacterId.Equals ( "5001" ) ) {
			mIconSp.spriteName = "select_meixue";
		} else if ( mCharacterId.Equals ( "5002" ) ) {
			mIconSp.spriteName = "select_beibei";
		} else if ( mCharacterId.Equals ( "5003" ) ) {
			mIconSp.spriteName = "select_xiaolan";
		} else if ( mCharacterId.Equals ( "5004" ) ) {
			mIconSp.spriteName = "select_youle";
		}
		
	}
	
	public void onClickSelect ()
	{
		if ( mIsSelect ) {
			MHUIManager.mSharedInstance.mNightSkyKitView.clickCloseChangeIcon ();
			return;
		} else {
			// First, each wing set bound to this character is reset to "0", so after the click the
			// character has only mWingId bound.
			foreach ( DictionaryEntry de in PlayerInfoData.getInstance.mPlayerInfoNode.wings ) {
				UIInfo.PlayerWingsNode node = new UIInfo.PlayerWingsNode ( de.Value as Hashtable );	
				if ( node.BindingId.Equals ( mCharacterId ) ) {
					( PlayerInfoData.getInstance.mPlayerInfoNode.wings [ node.Id ] as Hashtable ) [ "BindingId" ] = "0";
				}
			}
			// If the set is moving away from the character now on display, that character's wing
			// models are removed, when an idle player wears them.
			if ( ( PlayerInfoData.getInstance.mPlayerInfoNode.wings [ mWingId ] as Hashtable ) [ "BindingId" ].ToString ().Equals ( PlayerInfoData.getInstance.mPlayerInfoNode.characterID ) && GamePlayer.SharedInstance.mIdlePlayer != null ) {
				// GameObject.Destroy takes effect at the end of the frame, so the children stay in
				// place while this loop indexes through them.
				for ( int i = 0; i < GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.childCount; i++ ) {
					GameObject wings = GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.GetChild ( i ).gameObject;
					if ( wings != null ) {
						GameObject.Destroy ( wings );
					}
				}
			}
			
			( PlayerInfoData.getInstance.mPlayerInfoNode.wings [ mWingId ] as Hashtable ) [ "BindingId" ] = mCharacterId;
			PlayerInfoData.getInstance.savePlayerInfo ();
			MHUIManager.mSharedInstance.mNightSkyKitView.clickCloseChangeIcon ();
			MHUIManager.mSharedInstance.mNightSkyKitView.refresh ();
			
			// If the character is the one on display and an idle player exists, its worn wings are
			// removed. The prefab named by the matching kit entry's sourceName is then loaded from
			// the wings prefab path and attached to the wing root.
			if ( PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals ( mCharacterId ) && GamePlayer.SharedInstance.mIdlePlayer != null ) {
				for ( int i = 0; i < GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.childCount; i++ ) {
					GameObject wings = GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.GetChild ( i ).gameObject;
					if ( wings != null ) {
						GameObject.Destroy ( wings );
					}
				}
				for ( int i = 0; i < UIDataControl.getInstance.mNightSkyKitArray.Count; i++ ) {
					UIInfo.NightSkyKitNode nightSkyKitNode = new UIInfo.NightSkyKitNode ( UIDataControl.getInstance.mNightSkyKitArray [ i ] as Hashtable );
					if ( nightSkyKitNode.Id.Equals ( mWingId ) ) {
						GameObject obj = MHWidget.Instantiate ( MHConstant.mWINGS_PREFAB_PATH + nightSkyKitNode.sourceName );
						MHWidget.addChildWithPrefab ( GamePlayer.SharedInstance.mIdlePlayer.mWingRoot, obj );
					}
				}		
			}
		}
	}
}
