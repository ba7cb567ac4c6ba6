/*
 * Fills a scroll grid with one shop item per entry of the "PropStore" table, then asks the
 * MHCenterScrollView on the same object to lay the items out. initView instantiates a PropItem or
 * PropItemLv prefab for each entry, chosen by EffectType, and records each instance in mItemList.
 * updateView reuses those instances by table index, so it relies on initView having run since the
 * last disable, with the table keeping the same order and kinds. OnDisable destroys and forgets
 * every recorded instance, so initView must run again after re-enabling.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MHUIStorePropView : MHGameObject
{
    public UnityEngine.Transform mGrid;        //道具滚动视图下grid节点
    /// <summary>
    /// Holds instances in table order; updateView indexes it by table position, so the i-th element
    /// must match the i-th table entry.
    /// </summary>
    private List<UnityEngine.GameObject> mItemList = new List<UnityEngine.GameObject>();  //放入商城的道具集合

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        //销毁创建的道具预设物体
        for (int i = 0, max = mItemList.Count; i < max; i++)
        {
            // Destroys the whole instantiated prefab root, not just the object that carries the
            // item component.
            UnityEngine.Object.Destroy(mItemList[i]);
        }
        // Clearing lets the next initView start from an empty list, so updateView never indexes
        // destroyed objects.
        mItemList.Clear();
    }

    //初始化商城道具视图
    public void initView()
    {
        //拿到商城数据
        ArrayList mArrayListShops = UIDataControl.getInstance.mStoreInfoNormalTable["PropStore"] as ArrayList;
        // If the "PropStore" entry is missing or is not an ArrayList, the cast yields null and
        // reading Count throws.
        for (int i = 0, max = mArrayListShops.Count; i < max; i++)
        {
            UIInfo.PropStoreNode mStrPropStoreNode = new UIInfo.PropStoreNode(mArrayListShops[i] as Hashtable);
            // "-1" selects the plain item prefab; any other EffectType gets the level variant.
            if (mStrPropStoreNode.EffectType.Equals("-1"))         //判断道具是否可升级
            {
                UnityEngine.GameObject mPropItem = UnityEngine.Object.Instantiate(MHResourceCache.getInstance.objects("UI_Prefabs/PropItem")) as UnityEngine.GameObject;
                // The node is assigned before parenting and before init, so init reads this
                // entry's data.
                mPropItem.GetComponentInChildren<MHUIStorePropItem>().mPropStoreNode = mStrPropStoreNode;
                MHWidget.addChildWithPrefab(mGrid.gameObject, mPropItem);
                // Appending the table index gives each item object a distinct name; at index 2, a
                // name X becomes X2.
                mPropItem.GetComponentInChildren<MHUIStorePropItem>().gameObject.name = mPropItem.GetComponentInChildren<MHUIStorePropItem>().gameObject.name + i;
                mPropItem.GetComponentInChildren<MHUIStorePropItem>().init();         //往道具预设中填充资源
                mItemList.Add(mPropItem);     //将创建的预设物体放入集合中
            }
            else
            {
                UnityEngine.GameObject mPropItem = UnityEngine.Object.Instantiate(MHResourceCache.getInstance.objects("UI_Prefabs/PropItemLv")) as UnityEngine.GameObject;
                mPropItem.GetComponentInChildren<MHUIStorePropItemLv>().mPropStoreNode = mStrPropStoreNode;
                MHWidget.addChildWithPrefab(mGrid.gameObject, mPropItem);
                mPropItem.GetComponentInChildren<MHUIStorePropItemLv>().gameObject.name = mPropItem.GetComponentInChildren<MHUIStorePropItemLv>().gameObject.name + i;
                mPropItem.GetComponentInChildren<MHUIStorePropItemLv>().init();         //往道具预设中填充资源
                mItemList.Add(mPropItem);     //将创建的预设物体放入集合中
            }
        }
        //显示完道具，排列道具位置
		this.GetComponent<MHCenterScrollView>().RefreshCenterScrollView();
    }

    //更新商城道具视图
    public void updateView()
    {
        //拿到商城数据
        ArrayList mArrayListShops = UIDataControl.getInstance.mStoreInfoNormalTable["PropStore"] as ArrayList;
        // mItemList must hold at least as many items as the table has entries, or mItemList[i]
        // throws.
        for (int i = 0, max = mArrayListShops.Count; i < max; i++)
        {
            UIInfo.PropStoreNode mStrPropStoreNode = new UIInfo.PropStoreNode(mArrayListShops[i] as Hashtable);
            
            // Each entry must keep the kind it had at initView, because the existing instance only
            // carries that kind's component.
            if (mStrPropStoreNode.EffectType.Equals("-1"))         //判断道具是否可升级
            {
                mItemList[i].GetComponentInChildren<MHUIStorePropItem>().mPropStoreNode = mStrPropStoreNode;
                mItemList[i].GetComponentInChildren<MHUIStorePropItem>().init();         //往道具预设中填充资源
            }
            else
            {
                mItemList[i].GetComponentInChildren<MHUIStorePropItemLv>().mPropStoreNode = mStrPropStoreNode;
                mItemList[i].GetComponentInChildren<MHUIStorePropItemLv>().init();         //往道具预设中填充资源
            }
        }

        //显示完道具，排列道具位置
        this.GetComponent<MHCenterScrollView>().mCurrentPageIndex = 3;
        this.GetComponent<MHCenterScrollView>().RefreshCenterScrollView();
    }
}
