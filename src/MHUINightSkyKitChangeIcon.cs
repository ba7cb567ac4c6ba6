using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUINightSkyKitChangeIcon : MHGameObject
{
	public List<MHUINightSkyKitIconItem> mList = new List<MHUINightSkyKitIconItem> ();
	public UIInfo.PlayerWingsNode mPlayerWingsNode;
	
	/// <summary>
	/// Owned characters fill the icon slots in table order, and the slots left over are hidden;
	/// more owned characters than slots would index past the list.
	/// </summary>
	public void init ()
	{
		int num = 0;
		foreach ( DictionaryEntry de in PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo ) {
			UIInfo.HadCharacterInfoNode node = new UIInfo.HadCharacterInfoNode ( de.Value as Hashtable );			
			if ( node.isHad.Equals ( "1" ) ) {
				// BindingId "0" means the wing set is bound to no character, so no slot is marked
				// selected.
				if ( !( mPlayerWingsNode ).BindingId.Equals ( "0" ) ) {
					if ( ( mPlayerWingsNode ).BindingId.Equals ( de.Key.ToString () ) ) {
						NGUITools.SetActive ( mList [ num ].gameObject, true );
						mList [ num ].mIsSelect = true;
						mList [ num ].mCharacterId = de.Key.ToString ();
						mList [ num ].mWingId = ( mPlayerWingsNode ).Id;
						mList [ num ].init ();
					} else {
						NGUITools.SetActive ( mList [ num ].gameObject, true );
						mList [ num ].mIsSelect = false;
						mList [ num ].mCharacterId = de.Key.ToString ();
						mList [ num ].mWingId = ( mPlayerWingsNode ).Id;
						mList [ num ].init ();
					}
				} else {
					NGUITools.SetActive ( mList [ num ].gameObject, true );
					mList [ num ].mIsSelect = false;
					mList [ num ].mCharacterId = de.Key.ToString ();
					mList [ num ].mWingId = ( mPlayerWingsNode ).Id;
					mList [ num ].init ();
				}
				num++;
			}
		}
		
		for ( int index = num; index < mList.Count; index++ ) {
			NGUITools.SetActive ( mList [ index ].gameObject, false );
		}
	}
	
	void OnClick ()
	{
		NGUITools.SetActive ( gameObject, false );
	}
}
