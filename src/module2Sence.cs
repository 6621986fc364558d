/*
 * Scene page hooks: after loading it enters the treatment module; unlocking contents unlocks every
 * ToolIconButton under castUI, inactive ones included; unlocking levels unlocks the cast trigger.
 */
using UnityEngine;
using UnityEngine.UI;
public class module2Sence : GamePageManager
{

    public RectTransform castUI;
    public CollisionTriggerTool cast;
    protected override void Init()
    {

    }

    protected override void OnLoadingRemoved()
    {
        ModuleManager.Instance.EnterModule("dailycare1.0_noncore_treatment", false);
    }


    protected override void OnUnlockContents()
    {

        ToolIconButton[] tools = castUI.GetComponentsInChildren<ToolIconButton>(true);
        foreach (var tool in tools)
        {
            tool.Unlock();
        }
    }

    protected override void OnUnlockLevels()
    {
        cast.Unlock();

    }

}
