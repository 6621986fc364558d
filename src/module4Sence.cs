using UnityEngine;

/// <summary>
/// Scene page for module 4, the cheering dress-up; it enters the makeup module once loading is
/// removed and unlocks the icons of its panels.
/// </summary>
public class module4Sence : GamePageManager
{
    public RectTransform firstUI;
    public RectTransform hair;
    public RectTransform facedraw;
    public RectTransform headdress;
    public RectTransform clothbody;
    public RectTransform clothdown;
    public RectTransform shoes;

    protected override void Init()
    {

    }

    protected override void OnLoadingRemoved()
    {
        ModuleManager.Instance.EnterModule(C.MODULE_NAME_MAKEUP, false);
    }

    protected override void OnUnlockContents()
    {
        UnlockIcons(hair);
        UnlockIcons(facedraw);
        UnlockIcons(headdress);
        UnlockIcons(clothbody);
        UnlockIcons(clothdown);
        UnlockIcons(shoes);
    }

    protected override void OnUnlockLevels()
    {
        UnlockIcons(firstUI);
    }

    /// <summary>
    /// Passing true includes inactive children, so icons on hidden panels are unlocked too.
    /// </summary>
    void UnlockIcons(RectTransform panel)
    {
        foreach (ToolIconButton button in panel.GetComponentsInChildren<ToolIconButton>(true))
        {
            button.Unlock();
        }
    }
}
