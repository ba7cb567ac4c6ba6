/*
 * Wraps the LWF player's Load call with fixed asset paths, one method for each animation. Each
 * call passes an asset path and its folder, plus the same fixed remaining arguments. Only the two
 * egg-opening loaders forward a caller's callback, in the twelfth argument. loadSwf takes any path
 * and folder. A caller adds this component to an object first, then calls one loader on it.
 */
using System;
using UnityEngine;
using LWF;

//负责UI加载swf动作
public class MHUISwfLoad : LWFObject
{
    //加载奖励页面点击金蛋swf
    public void loadNormalGoldEgg()
    {
        // The first argument is the folder followed by a file of the same name, and the second is
        // that folder; each named loader keeps this pairing.
        Load("Swf/goldEgg/goldEgg", "Swf/goldEgg/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    //加载打开金蛋swf
    public void loadOpenGoldEgg(Action<LWFObject> _loadCallBack)
    {
        // The caller's callback goes into the twelfth argument of Load; every loader except the
        // two egg-opening ones passes null there.
        Load("Swf/goldEggBreak/goldEggBreak", "Swf/goldEggBreak/", string.Empty, 0F, 1F, 0, null, null, true, false, null, _loadCallBack, null, null, null, null);
    }

    //加载奖励页面点击钻石蛋swf
    public void loadNormalJewelEgg()
    {
        // Same fixed settings as the gold egg loader, with the diamond asset pair.
        Load("Swf/diamondEgg/diamondEgg", "Swf/diamondEgg/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    //加载打开钻石蛋swf
    public void loadOpenJewelEgg(Action<LWFObject> _loadCallBack)
    {
        // Mirrors loadOpenGoldEgg, forwarding the callback in the same position but with the
        // diamondEggBreak assets.
        Load("Swf/diamondEggBreak/diamondEggBreak", "Swf/diamondEggBreak/", string.Empty, 0F, 1F, 0, null, null, true, false, null, _loadCallBack, null, null, null, null);
    }

    //加载swf动画
    public void loadSwf(string _path, string _folder)
    {
        // _path is the asset path and _folder is its folder, following the same pattern as the named
        // loaders.
        Load(_path, _folder, string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    /// <summary>
    /// Loads the qiandao animation with the same fixed settings as the other loaders.
    /// </summary>
    public void loadQiandao()
    {
        Load("Swf/qiandao/qiandao", "Swf/qiandao/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }
    //加载按钮
    public void loadStartblink()
    {
        // Same argument pattern, pointed at the startblink folder; MHUITaskView calls this right
        // after adding the component.
        Load("Swf/startblink/startblink", "Swf/startblink/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    /// <summary>
    /// The five btn_ loaders below differ only in the asset name they pass.
    /// </summary>
    public void loadBtnMoxian()
    {
        Load("Swf/btn_moxian/btn_moxian", "Swf/btn_moxian/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadBtnActivity()
    {
        Load("Swf/btn_activity/btn_activity", "Swf/btn_activity/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadBtnRank()
    {
        Load("Swf/btn_rank/btn_rank", "Swf/btn_rank/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadBtnShop()
    {
        Load("Swf/btn_shop/btn_shop", "Swf/btn_shop/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }
 
    public void loadBtnTask()
    {
        Load("Swf/btn_task/btn_task", "Swf/btn_task/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }
    //加载新手指引
    public void loadTutorialJump()
    {
        // Each tutorial loader points at its own folder under Swf/, with the file named after the
        // folder.
        Load("Swf/tutorial_jump/tutorial_jump", "Swf/tutorial_jump/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadTutorialLegedLeft()
    {
        // Left and right variants use separate folders, so each direction loads its own animation.
        Load("Swf/tutorial_legedLeft/tutorial_legedLeft", "Swf/tutorial_legedLeft/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadTutorialLegedRight()
    {
        Load("Swf/tutorial_legedRight/tutorial_legedRight", "Swf/tutorial_legedRight/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadTutorialPress()
    {
    }

    public void loadTutorialSlide()
    {
        // Same fixed arguments as the other tutorial loaders, with the tutorial_slide assets.
        Load("Swf/tutorial_slide/tutorial_slide", "Swf/tutorial_slide/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadTutorialTurnLeft()
    {
        Load("Swf/tutorial_turnLeft/tutorial_turnLeft", "Swf/tutorial_turnLeft/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }

    public void loadTutorialTurnRight()
    {
        Load("Swf/tutorial_turnRight/tutorial_turnRight", "Swf/tutorial_turnRight/", string.Empty, 0F, 1F, 0, null, null, true, false, null, null, null, null, null, null);
    }
}
