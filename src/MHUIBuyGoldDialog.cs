/*
 * Fills two buy-gold items from the GoldStore table, choosing which offers to show by
 * mIsPayPlayer. Closing hides the dialog and unpauses the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUIBuyGoldDialog : MHGameObject
{
    [HideInInspector]
    public bool mIsPayPlayer = false;

    public List<MHUIBuyGoldItem> mItems = new List<MHUIBuyGoldItem>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initDialog()
    {
        // Paying players get entries 0 and 2. Other players get entry 1 plus one of entries 3 to
        // 5, since Random.Range with ints excludes its upper bound. This needs six table entries
        // and two items.
        if (mIsPayPlayer)
        {
            mItems[0].mGoldStoreItemNode = new UIInfo.GoldStoreItemNode((UIDataControl.getInstance.mStoreInfoNormalTable["GoldStore"] as ArrayList)[0] as Hashtable);
            mItems[0].initItem();

            mItems[1].mGoldStoreItemNode = new UIInfo.GoldStoreItemNode((UIDataControl.getInstance.mStoreInfoNormalTable["GoldStore"] as ArrayList)[2] as Hashtable);
            mItems[1].initItem();

        }
        else
        {
            mItems[0].mGoldStoreItemNode = new UIInfo.GoldStoreItemNode((UIDataControl.getInstance.mStoreInfoNormalTable["GoldStore"] as ArrayList)[1] as Hashtable);
            mItems[0].initItem();

            int random_int = Random.Range(3, 6);
            mItems[1].mGoldStoreItemNode = new UIInfo.GoldStoreItemNode((UIDataControl.getInstance.mStoreInfoNormalTable["GoldStore"] as ArrayList)[random_int] as Hashtable);
            mItems[1].initItem();
        }
    }

    public void closeDialog()
    {
        MHUIManager.mSharedInstance.mUsePropView.showBuyGoldDialog(false);
		UIManagerOz.SharedInstance.Unpause ();
    }
}
