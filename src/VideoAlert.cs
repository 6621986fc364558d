/*
 * Shows a popup offering a rewarded video. Start fades in the mask and scales up the container,
 * and SetVideoUnlockCallback stores the video id and the action to run on success. OnClickYes
 * subscribes to PluginManager's ad events, starts a 10 s Timeout and requests the video. A reward,
 * or a removal whose AdType equals m_adType, closes the popup and then runs the callback; a
 * matching failure or the timeout unsubscribes and shows an alert instead. enabled set to false
 * marks the popup as closing and blocks further clicks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VideoAlert : MonoBehaviour {
    public Image mask;
    public Transform container;
    private string m_videoId;
    private Image m_topMask;
    private System.Action callBack;
    /// <summary>
    /// Removal, failure and show events are acted on only when their AdType equals this value.
    /// </summary>
    private AdType m_adType = AdType.Unknow;
    private float m_Vol = 1f;
    private string m_Alert = "The rewarding ads is not avaliable,please check your network settings & try again later.";


    void Start()
    {
        Messenger.DispatchEvent("event_popup");
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_open", 1, 0.2f);
        this.mask.color = new Color(0, 0, 0, 0);
        this.container.localScale = Vector3.zero;
        this.mask.DOFade(0.5f, 0.3f);
        this.container.DOScale(1f, 0.4f).SetDelay(0.2f).SetEase(Ease.OutBack);
    }

    public void SetVideoUnlockCallback(string id, System.Action callBack)
    {
        this.callBack = callBack;
        m_videoId = id;
    }

    public void OnClickYes()
    {
        if (!enabled)
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
        // Listens and starts the Timeout before asking: the answer may come inside the call.
        PluginManager.Instance.OnAdsRewardHandler += OnAdsRewardHandler;
        PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemovedHandler;
        PluginManager.Instance.OnAdsFailedHandler += OnAdsFailedHandler;
        PluginManager.Instance.OnAdsShowHandler += OnAdsShowHandler;
        Invoke("Timeout", 10f);
        PluginManager.Instance.ShowRewardedVideo(m_videoId);
    }

    /// <summary>
    /// Any reward event unlocks, whatever its item, amount or skipped flag.
    /// </summary>
    void OnAdsRewardHandler(string itemName, int amount, bool isSkipped)
    {
        RemoveAllListeners();
        OnUnlocked();
    }

    void OnAdsRemovedHandler(AdType adType)
    {
        if (adType == m_adType)
        {
            RemoveAllListeners();
            OnUnlocked();
        }
    }

    void OnAdsFailedHandler(AdType adType)
    {
        if (adType == m_adType)
        {
            RemoveAllListeners();
            // Cancelling here keeps Timeout from showing a second alert later.
            CancelInvoke("Timeout");
            //popup alert dialog from java-class.
            PluginManager.Instance.internalSDk.popAlertDialog(m_Alert);
            //close this top mask.
            if (m_topMask)
            {
                Destroy(m_topMask.gameObject);
            }
        }
    }

    /// <summary>
    /// Only this listener and the timeout are dropped, so a later reward or removal still unlocks.
    /// </summary>
    void OnAdsShowHandler(AdType adType)
    {
        if (adType == m_adType)
        {
            PluginManager.Instance.OnAdsShowHandler -= OnAdsShowHandler;
            CancelInvoke("Timeout");
        }
    }

    /// <summary>
    /// Leaves the popup open and enabled, so Yes can be tapped again and will subscribe afresh.
    /// </summary>
    void Timeout()
    {
        RemoveAllListeners();
        //popup alert dialog from java-class.
        PluginManager.Instance.internalSDk.popAlertDialog(m_Alert);
        //close this top mask.
        if (m_topMask)
        {
            Destroy(m_topMask.gameObject);
        }
    }

    void RemoveAllListeners()
    {
        PluginManager.Instance.OnAdsRewardHandler -= OnAdsRewardHandler;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemovedHandler;
        PluginManager.Instance.OnAdsFailedHandler -= OnAdsFailedHandler;
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShowHandler;
    }

    /// <summary>
    /// Disabling first makes the close buttons and Close ignore input while the popup animates out.
    /// </summary>
    void OnUnlocked()
    {
        enabled = false;
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1, 0);
        container.DOScale(0f, 0.5f).SetEase(Ease.InBack);
        mask.DOFade(0f, 0.3f).SetDelay(0.4f).OnComplete(() =>
        {
            // Destroy takes effect at the end of the frame, so the callback below still runs, and
            // clearing it afterwards keeps it from running twice.
            Destroy(this.gameObject);
            if (callBack != null)
            {
                callBack.Invoke();
            }
            callBack = null;
        });
    }

    public void OnClickClose()
    {
        if (!enabled)
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
        this.Close();
    }

    /// <summary>
    /// Clearing callBack before the fade makes sure a dismissed popup never runs the unlock action.
    /// </summary>
    void Close()
    {
        if (!enabled)
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1, 0);
        callBack = null;
        enabled = false;
        container.DOScale(0f, 0.5f).SetEase(Ease.InBack);
        mask.DOFade(0f, 0.3f).SetDelay(0.4f).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }
}
