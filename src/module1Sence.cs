/*
 * After loading is removed, enters the soccergame module. On level unlock, calls Unlock on every
 * ToolIconButton under firstUI, inactive ones included.
 */
using UnityEngine;

public class module1Sence : GamePageManager
{

    public RectTransform firstUI;
    protected override void Init()
    {

    }

    protected override void OnLoadingRemoved()
    {
        ModuleManager.Instance.EnterModule("dailycare1.0_minigame_soccergame", false);
    }

    protected override void OnUnlockContents()
    {
    }

    protected override void OnUnlockLevels()
    {

        //UI解锁
        foreach (ToolIconButton item in firstUI.GetComponentsInChildren<ToolIconButton>(true))
        {
            item.Unlock();
            
        }
    }
}
