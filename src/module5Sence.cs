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
        // The setup module opens only after loading is removed, so it never appears over the
        // loading screen.
        ModuleManager.Instance.EnterModule("dailycare1.0_noncore_preround_setup", false);
    }

    protected override void OnUnlockContents()
    {
        ToolIconButton[] toolBtn2;
        // Passing true includes inactive children, so buttons on hidden panels are unlocked as
        // well.
        toolBtn2 = down.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in toolBtn2)
        {
            item.Unlock();
        }
        ToolIconButton[] toolBtn3;
        toolBtn3 = up.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in toolBtn3)
        {
            item.Unlock();
        }
        ToolIconButton[] toolBtn4;
        toolBtn4 = draw.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in toolBtn4)
        {
            item.Unlock();
        }
        ToolIconButton[] toolBtn5;
        toolBtn5 = shoes.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in toolBtn5)
        {
            item.Unlock();
        }
    }

    /// <summary>
    /// Unlocks every level button under firstui, including inactive ones; an empty panel simply
    /// unlocks nothing.
    /// </summary>
    protected override void OnUnlockLevels()
    {
        ToolIconButton[] toolBtn;
        toolBtn = firstui.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var item in toolBtn)
        {
            item.Unlock();
        }
    }
}
