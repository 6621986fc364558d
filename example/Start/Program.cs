// The start: plays the engine's part for the Launch scene (its camera, canvas and start-up script,
// the loading prefab it starts and a builder for the Home scene), then runs frames until Home is up.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void CameraAndCanvas()
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        new GameObject("Canvas", typeof(Canvas)).tag = "Canvas";
    }

    static int Main()
    {
        EngineHost.Reset(keepSavedData: true);
        EngineHost.RegisterPrefab("Loading2", () => new GameObject("Loading2", typeof(Loading)));
        EngineHost.RegisterScene("Launch", () =>
        {
            CameraAndCanvas();
            new GameObject("LaunchScene", typeof(LaunchSceneScript));
        });
        EngineHost.RegisterScene("Home", () =>
        {
            CameraAndCanvas();
            new GameObject("HomePage", typeof(homeSceneScript));
        });

        SceneManager.LoadScene("Launch");
        string shown = null;
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            string scene = SceneManager.GetActiveScene().name;
            if (scene != shown) Console.WriteLine("Scene: " + (shown = scene));
            if (scene == "Home" && ModuleManager.Instance.current == "dailycare1.0_home")
            {
                Console.WriteLine("Home is up.");
                return 0;
            }
            EngineHost.Step();
        }
        Console.WriteLine("Home was not reached.");
        return 1;
    }
}
