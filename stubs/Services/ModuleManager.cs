// Stand-in for the analytics module tracker: records the modules the scripts enter.
using System.Collections.Generic;

public class ModuleManager
{
    private static ModuleManager s_instance;

    public static ModuleManager Instance
    {
        get
        {
            if (s_instance == null) s_instance = new ModuleManager();
            return s_instance;
        }
    }

    public static void ResetInstance() { s_instance = null; }

    public readonly List<string> enteredModules = new List<string>();
    public string current;

    public void EnterModule(string moduleName, bool p2 = true)
    {
        enteredModules.Add(moduleName);
        current = moduleName;
    }
}
