/*
 * Fills a fixed list of icon slots with the characters the player owns, for choosing which
 * character a wing set is bound to. Owned characters, those with isHad "1", take slots in the
 * order characterInfo enumerates them. The one whose id matches mPlayerWingsNode.BindingId is
 * marked selected, and a BindingId of "0" leaves every icon unselected. Slots after the last owned
 * character are hidden, and clicking this object hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUINightSkyKitChangeIcon : MHGameObject
{
	public List<MHUINightSkyKitIconItem> mList = new List<MHUINightSkyKitIconItem> ();
	public UIInfo.PlayerWingsNode mPlayerWingsNode;
	
	public void init ()
	{
		int slot = 0;
		foreach ( DictionaryEntry de in PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo ) {
			UIInfo.HadCharacterInfoNode node = new UIInfo.HadCharacterInfoNode ( de.Value as Hashtable );			
			if ( node.isHad.Equals ( "1" ) ) {
				if ( !mPlayerWingsNode.BindingId.Equals ( "0" ) ) {
					if ( mPlayerWingsNode.BindingId.Equals ( de.Key.ToString () ) ) {
						// mList needs at least as many slots as owned characters, or this indexing
						// throws.
						NGUITools.SetActive ( mList [ slot ].gameObject, true );
						mList [ slot ].mIsSelect = true;
						mList [ slot ].mCharacterId = de.Key.ToString ();
						mList [ slot ].mWingId = mPlayerWingsNode.Id;
						mList [ slot ].init ();
					} else {
						NGUITools.SetActive ( mList [ slot ].gameObject, true );
						mList [ slot ].mIsSelect = false;
						mList [ slot ].mCharacterId = de.Key.ToString ();
						mList [ slot ].mWingId = mPlayerWingsNode.Id;
						mList [ slot ].init ();
					}
				} else {
					NGUITools.SetActive ( mList [ slot ].gameObject, true );
					mList [ slot ].mIsSelect = false;
					mList [ slot ].mCharacterId = de.Key.ToString ();
					mList [ slot ].mWingId = mPlayerWingsNode.Id;
					mList [ slot ].init ();
				}
				slot++;
			}
		}
		
		for ( int index = slot; index < mList.Count; index++ ) {
			NGUITools.SetActive ( mList [ index ].gameObject, false );
		}
	}
	
	void OnClick ()
	{
		NGUITools.SetActive ( gameObject, false );
	}
}
