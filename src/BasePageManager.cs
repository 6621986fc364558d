using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the scene pages: data shared between scenes and the preload step, which has nothing to
/// load and completes at once.
/// </summary>
public class BasePageManager : MonoBehaviour
{
    public static Dictionary<string, object> sharedData = new Dictionary<string, object>();

    protected void StartPreLoad()
    {
        PreLoadComplete();
    }

    protected virtual void PreLoadComplete()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
