/*
 * Keeps a pool of MHUIRankListItem rows under mGrid whose count matches the summary rank list
 * passed to init. mRankListItems is the only record of these rows. Each entry's name, rank,
 * role_id, score and useid go into a new Hashtable, which is wrapped in a RankNode and assigned to
 * a row. Rows that already exist get refresh, newly created rows get init, and surplus rows are
 * destroyed from the end. The center scroll view is refreshed whenever the row count changes, and
 * it is disabled when a first build has no entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.cysato.game.balala3d.protoc;

public class MHUIRankListTotalView : MHGameObject
{
	public Transform mGrid;
	
	public MHCenterScrollView mCenterScrollView;
	
	public List<MHUIRankListItem> mRankListItems = new List<MHUIRankListItem>();
	
	public void init(List<com.cysato.game.balala3d.protoc.RankInfo> _totalRankInfoList)
	{
		int entryCount = _totalRankInfoList.Count;
		int rowCount = mRankListItems.Count;
		if (rowCount > 0)
		{
			// When the counts are equal only the row data changes, so the scroll view is not
			// refreshed.
			if (entryCount == rowCount)
			{
				for (int i = 0; i < entryCount; i ++)
				{
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _totalRankInfoList[i].name);
					rankItem.Add("rank", _totalRankInfoList[i].rank);
					rankItem.Add("role_id", _totalRankInfoList[i].role_id);
					rankItem.Add("score", _totalRankInfoList[i].score);
					rankItem.Add("useid", _totalRankInfoList[i].useid);
					mRankListItems[i].mRankNode = new UIInfo.RankNode(rankItem);
					mRankListItems[i].refresh();
				}
			}
			else if(entryCount > rowCount)
			{
				// Existing rows are refreshed, then rows from rowCount upward are created.
				// For example, with 10 rows and 15 entries, rows 10 to 14 are created.
				for (int j = 0; j < rowCount; j ++)
				{
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _totalRankInfoList[j].name);
					rankItem.Add("rank", _totalRankInfoList[j].rank);
					rankItem.Add("role_id", _totalRankInfoList[j].role_id);
					rankItem.Add("score", _totalRankInfoList[j].score);
					rankItem.Add("useid", _totalRankInfoList[j].useid);
					mRankListItems[j].mRankNode = new UIInfo.RankNode(rankItem);
					mRankListItems[j].refresh();
				}
				for (int k = rowCount; k < entryCount; k ++)
				{
					MHUIRankListItem tempItem = MHWidget.addChild<MHUIRankListItem>(mGrid.gameObject);
					// Rows are named by index, e.g. "12_rankItem". The shrink branch finds rows
					// again by this name, so names must stay unique under mGrid.
					tempItem.name = k + "_rankItem";
					Hashtable rankItem = new Hashtable();
					rankItem.Add("name", _totalRankInfoList[k].name);
					rankItem.Add("rank", _totalRankInfoList[k].rank);
					rankItem.Add("role_id", _totalRankInfoList[k].role_id);
					rankItem.Add("score", _totalRankInfoList[k].score);
					rankItem.Add("useid", _totalRankInfoList[k].useid);
					tempItem.mRankNode = new UIInfo.RankNode(rankItem);
					// New rows use init, while rows that already exist only need refresh.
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
					rankItem.Add("name", _totalRankInfoList[j].name);
					rankItem.Add("rank", _totalRankInfoList[j].rank);
					rankItem.Add("role_id", _totalRankInfoList[j].role_id);
					rankItem.Add("score", _totalRankInfoList[j].score);
					rankItem.Add("useid", _totalRankInfoList[j].useid);
					mRankListItems[j].mRankNode = new UIInfo.RankNode(rankItem);
					mRankListItems[j].refresh();
				}
				// Removes from the highest index down so RemoveAt never shifts an index still to
				// be visited. For example, 10 rows and 7 entries removes rows 9, 8 and then 7.
				for (int l = rowCount - 1; l >= entryCount; l --)
				{
					// The row's GameObject is found by name among mGrid's children and destroyed.
					// The list entry is removed on the next line so the two stay in step.
					Destroy(mGrid.FindChild(mRankListItems[l].gameObject.name).gameObject);
					mRankListItems.RemoveAt(l);
				}
				mCenterScrollView.RefreshCenterScrollView();
			}
		}
		else
		{
			// No rows exist yet, so every entry gets a new row.
			for (int i = 0; i < entryCount; i ++)
			{
				MHUIRankListItem tempItem = MHWidget.addChild<MHUIRankListItem>(mGrid.gameObject);
				tempItem.name = i + "_rankItem";
				Hashtable rankItem = new Hashtable();
				rankItem.Add("name", _totalRankInfoList[i].name);
				rankItem.Add("rank", _totalRankInfoList[i].rank);
				rankItem.Add("role_id", _totalRankInfoList[i].role_id);
				rankItem.Add("score", _totalRankInfoList[i].score);
				rankItem.Add("useid", _totalRankInfoList[i].useid);
				tempItem.mRankNode = new UIInfo.RankNode(rankItem);
				tempItem.init();
				mRankListItems.Add(tempItem);
			}
			// An empty first list adds no rows, so rowCount stays zero and the next call comes
			// through this branch again, which re-enables the scroll view.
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
