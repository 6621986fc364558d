/*
 * Page manager for a module title screen, driven by the base GamePageManager callbacks. After
 * loading is removed, it enters a preround setup module. OnUnlockContents unlocks the tool buttons
 * in the down, up, draw and shoes panels, and OnUnlockLevels unlocks only those under firstui.
 */
using UnityEngine;

/// <summary>
/// 5训练游戏标题界面。
/// </summary>
public class module5Sence : GamePageManager
{
    public RectTransform firstui;
    public RectTransform down;
    public RectTransform up;
    public RectTransform draw;
    public RectTransform shoes;
    // Use this for initialization
    protected override void Init() 
    {
        
    }

    protected override void OnLoadingRemoved()
    {
        ModuleManager.Instance.EnterModule("dailycare1.0_noncore_preround_setup", false);
    }

    protected override void OnUnlockContents()
    {
        ToolIconButton[] downButtons;
        // Passing true also collects buttons on inactive objects, so hidden buttons are unlocked
        // as well.
        downButtons = down.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in downButtons)
        {
            item.Unlock();
        }
        ToolIconButton[] upButtons;
        upButtons = up.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in upButtons)
        {
            item.Unlock();
        }
        ToolIconButton[] drawButtons;
        drawButtons = draw.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in drawButtons)
        {
            item.Unlock();
        }
        ToolIconButton[] shoesButtons;
        shoesButtons = shoes.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in shoesButtons)
        {
            item.Unlock();
        }
    }

    protected override void OnUnlockLevels()
    {
        ToolIconButton[] toolBtn;
        // An empty firstui just leaves the array empty, and no unlock happens.
        toolBtn = firstui.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in toolBtn)
        {
            item.Unlock();
        }
    }
}
