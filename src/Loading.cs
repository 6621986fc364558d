using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen ("Loading"/"Loading2" prefabs): kept across the switch, it waits delay
/// seconds, loads nextScene and reports the end. With showLoadingAlways off it then removes itself;
/// otherwise the new scene's page removes it.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading current;

    public string nextScene;
    public float delay = 0.5f;
    public bool showLoadingAlways = true;

    public event Action<Loading> OnLoadEnd;
    public event Action<Loading> OnRemoved;

    public bool loadingProgressIsEnd { get; private set; }

    private bool m_removing;

    void Awake()
    {
        // One loading screen at a time: one made while another is still on its way removes itself.
        if (current && !current.loadingProgressIsEnd)
        {
            Destroy(gameObject);
            return;
        }
        current = this;
        DontDestroyOnLoad(gameObject);
    }

    // Start runs on the frame after Instantiate, so the caller has set nextScene and delay by then.
    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(nextScene);
        loadingProgressIsEnd = true;
        if (OnLoadEnd != null)
        {
            OnLoadEnd(this);
        }
        if (!showLoadingAlways)
        {
            Remove();
        }
    }

    /// <summary>
    /// Removal finishes on the next frame, so a page that calls Remove and then adds an OnRemoved
    /// handler (GamePageManager.RemoveLoading) still hears it. Later calls are ignored.
    /// </summary>
    public void Remove()
    {
        if (m_removing)
        {
            return;
        }
        m_removing = true;
        StartCoroutine(RemoveNextFrame());
    }

    IEnumerator RemoveNextFrame()
    {
        yield return null;
        gameObject.SetActive(false);
        if (OnRemoved != null)
        {
            OnRemoved(this);
        }
        Destroy(gameObject);
        if (current == this)
        {
            current = null;
        }
    }
}
