/*
 * A game page for module six that fills in the GamePageManager hooks. Once loading is removed, it
 * enters the cheer module. When contents unlock, it unlocks every ToolIconButton under five tool
 * groups. When levels unlock, it unlocks the first UI trigger.
 */
using UnityEngine;

public class module6Sence:GamePageManager
{
	public RectTransform pomes;
	public RectTransform louder;
    public RectTransform confit;
    public RectTransform flag;
    public RectTransform fingers;
	public CollisionTriggerTool firstui;
	/// <summary>
	/// Init returns at once, so this page adds no setup of its own at that hook.
	/// </summary>
	protected override void Init()
	{
		return;
	}
    protected override void OnLoadingRemoved()
    {
        // The module id is passed with false as the second argument.
        ModuleManager.Instance.EnterModule("dailycare1.0_noncore_cheer",false);
    }
    protected override void OnUnlockContents()
	{
		// The argument true makes the search include inactive children, so icons that are hidden
		// now are unlocked as well. The same loop is repeated for louder, confit, flag and
		// fingers.
		ToolIconButton[] iconUnlocks = this.pomes.GetComponentsInChildren<ToolIconButton>(true);
		ToolIconButton[] array = iconUnlocks;
		for (int i = 0; i < array.Length; i++)
		{
			ToolIconButton iconUnlock = array[i];
			iconUnlock.Unlock();
		}
		 iconUnlocks =this.louder.GetComponentsInChildren<ToolIconButton>(true);
		 array = iconUnlocks;
		for (int i = 0; i < array.Length; i++)
		{
			ToolIconButton iconUnlock1 = array[i];
			iconUnlock1.Unlock();
		}
        iconUnlocks = this.confit.GetComponentsInChildren<ToolIconButton>(true);
        array = iconUnlocks;
        for (int i = 0; i < array.Length; i++)
        {
            ToolIconButton iconUnlock1 = array[i];
            iconUnlock1.Unlock();
        }
        iconUnlocks = this.flag.GetComponentsInChildren<ToolIconButton>(true);
        array = iconUnlocks;
        for (int i = 0; i < array.Length; i++)
        {
            ToolIconButton iconUnlock1 = array[i];
            iconUnlock1.Unlock();
        }
        iconUnlocks = this.fingers.GetComponentsInChildren<ToolIconButton>(true);
        array = iconUnlocks;
        for (int i = 0; i < array.Length; i++)
        {
            ToolIconButton iconUnlock1 = array[i];
            iconUnlock1.Unlock();
        }

    }
    protected override void OnUnlockLevels()
	{
		// Level unlocking touches only this one trigger.
		this.firstui.Unlock();
	}
}
