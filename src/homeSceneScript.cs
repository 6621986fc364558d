/*
 * Home scene hooks for GamePageManager: once the loading overlay is removed, it enters the home
 * module; the other hooks do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ShareSpace;

public class homeSceneScript : GamePageManager
{
    protected override void Init()
    {



    }

    protected override void OnLoadingRemoved()
    {
        ModuleManager.Instance.EnterModule("dailycare1.0_home", false);
    }

    protected override void OnUnlockLevels()
    {
    }

    protected override void OnUnlockContents()
    {
    }
}
