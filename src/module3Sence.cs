/*
 * Configures one module page on top of GamePageManager. The OnLoadingRemoved hook enters a module
 * by its id through ModuleManager. The two unlock hooks unlock every ToolIconButton found under
 * the six content panels or under firstUI.
 */
using UnityEngine;

public class module3Sence : GamePageManager
{
    public RectTransform firstUI;
    public RectTransform color;
    public RectTransform forma;
    public RectTransform dw;
    public RectTransform tick;
    public RectTransform words;
    public RectTransform pen;



    protected override void Init()
    {

    }

    protected override void OnLoadingRemoved()
    {
        ModuleManager.Instance.EnterModule("dailycare1.0_core_design_banner");
    }

    protected override void OnUnlockContents()
    {
        ToolIconButton[] toolIconButtons;

        // Unlock all contents in this module
        toolIconButtons = color.GetComponentsInChildren<ToolIconButton>(true);
        // GetComponentsInChildren(true) also returns buttons on inactive children and on the panel
        // itself, so hidden tabs are unlocked too; a panel with no buttons just yields an empty
        // array.
        foreach (ToolIconButton button in toolIconButtons)
        {
            button.Unlock();
        }
        toolIconButtons = forma.GetComponentsInChildren<ToolIconButton>(true);
        foreach (ToolIconButton button in toolIconButtons)
        {
            button.Unlock();
        }
        toolIconButtons = dw.GetComponentsInChildren<ToolIconButton>(true);
        foreach (ToolIconButton button in toolIconButtons)
        {
            button.Unlock();
        }
        toolIconButtons = tick.GetComponentsInChildren<ToolIconButton>(true);
        foreach (ToolIconButton button in toolIconButtons)
        {
            button.Unlock();
        }
        toolIconButtons = words.GetComponentsInChildren<ToolIconButton>(true);
        foreach (ToolIconButton button in toolIconButtons)
        {
            button.Unlock();
        }
        toolIconButtons = pen.GetComponentsInChildren<ToolIconButton>(true);
        foreach (ToolIconButton button in toolIconButtons)
        {
            button.Unlock();
        }

    }

    protected override void OnUnlockLevels()
    {
        // Unlock all levels in this module
        ToolIconButton[] toolIconButtons = firstUI.GetComponentsInChildren<ToolIconButton>(true);
        // Level buttons are taken from firstUI alone, kept apart from the content panels handled
        // in OnUnlockContents.
        foreach (ToolIconButton button in toolIconButtons)
        {

            button.Unlock();

        }
    }

}
