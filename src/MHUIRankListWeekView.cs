/*
 * Matches a pool of rank rows under mGrid to the weekly rank list given to init, keeping the rows
 * in mRankListItems. Each entry is copied into a Hashtable keyed name, rank, role_id, score and
 * useid, then wrapped in a RankNode for its row. If rows already exist, they are refreshed and
 * then extended or trimmed at the end. If none exist, a row is created for every entry. The scroll
 * view is refreshed after the count changes, and it is left disabled when the first list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.cysato.game.balala3d.protoc;

public class MHUIRankListWeekView : MHGameObject
{
	public Transform mGrid;
	
	public MHCenterScrollView mCenterScrollView;
	
	public List<MHUIRankListItem> mRankListItems = new List<MHUIRankListItem>();
	
	public void init(List<com.cysato.game.balala3d.protoc.RankInfo> _weekRankInfoList)
	{
		int entryCount = _weekRankInfoList.Count;
		int rowCount = mRankListItems.Count;
		if (rowCount > 0)
		{
			// With equal counts the layout stays the same, so the scroll view is not refreshed.
			if (entryCount == rowCount)
			{
				for (int i = 0; i < entryCount; i ++)
				{
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _weekRankInfoList[i].name);
					rankItem.Add("rank", _weekRankInfoList[i].rank);
					rankItem.Add("role_id", _weekRankInfoList[i].role_id);
					rankItem.Add("score", _weekRankInfoList[i].score);
					rankItem.Add("useid", _weekRankInfoList[i].useid);
					mRankListItems[i].mRankNode = new UIInfo.RankNode(rankItem);
					mRankListItems[i].refresh();
				}
			}
			else if(entryCount > rowCount)
			{
				// The existing rows are refreshed, and the new rows beyond them are created and filled.
				for (int j = 0; j < rowCount; j ++)
				{
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _weekRankInfoList[j].name);
					rankItem.Add("rank", _weekRankInfoList[j].rank);
					rankItem.Add("role_id", _weekRankInfoList[j].role_id);
					rankItem.Add("score", _weekRankInfoList[j].score);
					rankItem.Add("useid", _weekRankInfoList[j].useid);
					mRankListItems[j].mRankNode = new UIInfo.RankNode(rankItem);
					mRankListItems[j].refresh();
				}
				for (int k = rowCount; k < entryCount; k ++)
				{
					MHUIRankListItem tempItem = MHWidget.addChild<MHUIRankListItem>(mGrid.gameObject);
					// The index-based name, e.g. "3_rankItem", is what the trimming loop later
					// uses to find the row.
					tempItem.name = k + "_rankItem";
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _weekRankInfoList[k].name);
					rankItem.Add("rank", _weekRankInfoList[k].rank);
					rankItem.Add("role_id", _weekRankInfoList[k].role_id);
					rankItem.Add("score", _weekRankInfoList[k].score);
					rankItem.Add("useid", _weekRankInfoList[k].useid);
					tempItem.mRankNode = new UIInfo.RankNode(rankItem);
					// Fresh rows get init, whereas reused rows above get refresh.
					tempItem.init();
					mRankListItems.Add(tempItem);
				}
				mCenterScrollView.RefreshCenterScrollView();
			}
			else
			{
				for (int j = 0; j < entryCount; j ++)
				{
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _weekRankInfoList[j].name);
					rankItem.Add("rank", _weekRankInfoList[j].rank);
					rankItem.Add("role_id", _weekRankInfoList[j].role_id);
					rankItem.Add("score", _weekRankInfoList[j].score);
					rankItem.Add("useid", _weekRankInfoList[j].useid);
					mRankListItems[j].mRankNode = new UIInfo.RankNode(rankItem);
					mRankListItems[j].refresh();
				}
				// Trims backwards so RemoveAt does not move entries still to be checked. For
				// example, with 8 rows and 5 entries it removes rows 7, 6 and 5.
				for (int l = rowCount - 1; l >= entryCount; l --)
				{
					// The row is found by its name under mGrid and its GameObject destroyed before
					// the list entry is removed.
					Destroy(mGrid.FindChild(mRankListItems[l].gameObject.name).gameObject);
					mRankListItems.RemoveAt(l);
				}
				mCenterScrollView.RefreshCenterScrollView();
			}
		}
		else
		{
			// An empty pool means this is the first build, or every earlier list was empty.
			for (int i = 0; i < entryCount; i ++)
			{
				MHUIRankListItem tempItem = MHWidget.addChild<MHUIRankListItem>(mGrid.gameObject);
				tempItem.name = i + "_rankItem";
				Hashtable rankItem = new Hashtable();
				rankItem.Add("name", _weekRankInfoList[i].name);
				rankItem.Add("rank", _weekRankInfoList[i].rank);
				rankItem.Add("role_id", _weekRankInfoList[i].role_id);
				rankItem.Add("score", _weekRankInfoList[i].score);
				rankItem.Add("useid", _weekRankInfoList[i].useid);
				tempItem.mRankNode = new UIInfo.RankNode(rankItem);
				tempItem.init();
				mRankListItems.Add(tempItem);
			}
			// The scroll view is enabled only when rows exist. An empty list keeps rowCount at
			// zero, so a later call returns here and can enable it.
			if (entryCount > 0)
			{
				mCenterScrollView.enabled = true;
				mCenterScrollView.RefreshCenterScrollView();
			}
			else
			{
				mCenterScrollView.enabled = false;
			}
		}
	}
}
