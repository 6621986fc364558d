/*
 * Base class for scene page managers. Start stores the instance statically and begins preloading.
 * PreLoadComplete then subscribes to unlock messages and ad events, runs the subclass's Init and
 * removes the loading screen, and OnLoadingRemoved is called once the screen is gone. OnDestroy
 * undoes those subscriptions. The class also plays random praise clips from Resources/Effect and
 * shows a scene lock overlay.
 */
using UnityEngine;

public abstract class GamePageManager : BasePageManager
{
    public static GamePageManager gamePageInstance;

    protected abstract void Init();

    protected abstract void OnLoadingRemoved();

    protected abstract void OnUnlockContents();

    protected abstract void OnUnlockLevels();

    protected virtual void Start()
    {
        // Each page that starts overwrites this static, so it refers to the most recently started
        // page.
        gamePageInstance = this;
        StartPreLoad();
    }

    void OnAdsShowHandler(AdType at)
    {
        if (at == AdType.Interstitial)
        {
            // A timeScale of 0 freezes scaled time, including WaitForSeconds coroutines, while the
            // interstitial is shown; OnAdsRemoveHandler sets it back to 1.
            Time.timeScale = 0;
        }
    }

    void OnAdsRemoveHandler(AdType at)
    {
        if (at == AdType.Interstitial)
        {
            Time.timeScale = 1.0f;
        }
    }

    protected override void PreLoadComplete()
    {
        base.PreLoadComplete();

        Messenger.AddListener("event_unlock_content", OnUnlockContents);
        Messenger.AddListener("event_unlock_level", OnUnlockLevels);
        PluginManager.Instance.OnAdsShowHandler += OnAdsShowHandler;
        PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemoveHandler;

        Init();
        RemoveLoading();
    }

    protected void RemoveLoading()
    {
        if (Loading.current)
        {
            if (Loading.current.loadingProgressIsEnd)
            {
                Loading.current.Remove();
            }
            else
            {
                // If the loading progress has not finished, removal waits for the OnLoadEnd event.
                Loading.current.OnLoadEnd += (loading) =>
                {
                    Loading.current.Remove();
                };
            }
            // In both cases OnLoadingRemoved waits for the loading screen's OnRemoved event; when
            // there is no loading screen it is called at once.
            Loading.current.OnRemoved += (loading) =>
            {
                OnLoadingRemoved();
            };
        }
        else
        {
            OnLoadingRemoved();
        }
    }

    private AudioSource m_soundAudio;
    private int m_soundIndex = -1;

    protected string[] sounds = { "1 - Amazing", "2 - Great", "3 - Wow", "4 - Fantastic", "5 - Good choice" };
    protected int randCount = 3;
    private int m_randCount = 3;
    /// <summary>
    /// The AudioSource is added to this object lazily, the first time a sound is played or stopped.
    /// </summary>
    private AudioSource soundAudio
    {
        get
        {

            if (!m_soundAudio)
            {

                m_soundAudio = gameObject.AddComponent<AudioSource>();
                m_soundAudio.loop = false;
                m_soundAudio.playOnAwake = false;
            }
            return m_soundAudio;
        }
    }

    /// <summary>
    /// A clip plays only on every randCount-th call. m_randCount starts at 3, so with randCount 3
    /// the first call wraps 4 to 0 and plays, the next two calls (1 and 2) stay silent, and the
    /// fourth call plays again.
    /// </summary>
    public void PlayRandomSound()
    {
        m_randCount++;
        if (m_randCount >= randCount)
        {
            m_randCount = 0;
        }
        if (m_randCount == 0)
        {

            // The index is redrawn until it differs from the last one, so the same clip never
            // plays twice in a row.
            while (true)
            {

                int soundIndex = Random.Range(0, sounds.Length);

                if (m_soundIndex != soundIndex)
                {
                    m_soundIndex = soundIndex;
                    break;
                }
            }
            AudioClip tempClip = Resources.Load<AudioClip>("Effect/" + sounds[m_soundIndex]);
            soundAudio.PlayOneShot(tempClip);

        }


    }
    /// <summary>
    /// Uses the same no-repeat pick as PlayRandomSound, but without the call counter.
    /// </summary>
    public void PlayRandomSoundImmediately()
    {


        while (true)
        {

            int soundIndex = Random.Range(0, sounds.Length);

            if (m_soundIndex != soundIndex)
            {
                m_soundIndex = soundIndex;
                break;
            }
        }
        AudioClip tempClip = Resources.Load<AudioClip>("Effect/" + sounds[m_soundIndex]);
        soundAudio.PlayOneShot(tempClip);


    }
    public void StopSound()
    {
        soundAudio.Stop();
    }

    public void ShowSceneLock(string sceneId, System.Action onLockRemoved)
    {
        // An unlocked scene skips the overlay and calls onLockRemoved directly; for a locked scene
        // the callback is handed to ScenLockedController.
        if (!UnlockManager.instance.GetMapSceneUnlockStatus(sceneId))
        {
            Transform sceneLocked = Resources.Load<Transform>("SceneLocked");
            Transform lockInstance = Instantiate(sceneLocked);
            lockInstance.GetComponent<ScenLockedController>().unlockId = sceneId;
            lockInstance.GetComponent<ScenLockedController>().removed = onLockRemoved;
            Transform canvasParent = GameObject.FindWithTag("Canvas").transform;
            lockInstance.SetParent(canvasParent);
            // As the first sibling, the overlay draws behind the Canvas's other children.
            lockInstance.SetAsFirstSibling();
            lockInstance.localScale = Vector3.one;
            lockInstance.localPosition = Vector3.zero;
        }
        else if (onLockRemoved != null)
        {
            onLockRemoved();
        }
    }

    protected override void OnDestroy()
    {
        Messenger.RemoveListener("event_unlock_content", OnUnlockContents);
        Messenger.RemoveListener("event_unlock_level", OnUnlockLevels);
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShowHandler;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemoveHandler;
        base.OnDestroy();
    }
}
