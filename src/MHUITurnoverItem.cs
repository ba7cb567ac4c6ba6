/*
 * A single turnover wheel item; initItem hides its win object and shows its back button.
 */
using UnityEngine;

public class MHUITurnoverItem : MHGameObject
{
    public GameObject mWinObj;
    public GameObject mBackBtn;

    void Start()
    {
       
    }

    void Update()
    {
        
    }

    public void initItem()
    {
        NGUITools.SetActive(mWinObj, false);
        NGUITools.SetActive(mBackBtn, true);
    }

    public void onBtnClick(GameObject _obj)
    {
        
    }
}
