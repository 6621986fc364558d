/*
 * Runs a collapsible menu of top-right buttons. The list button toggles between ShowButtons, which
 * activates buttons and tweens them out to fixed anchored positions, and HideButtons, which tweens
 * them back to the list button's saved position and then deactivates them. m_listOpened holds the
 * current state and picks which sound and tween run, while m_clickEnable blocks clicks for 0.35 s
 * after each toggle so the 0.3 s tweens finish first. Start restores the audio setting from
 * PlayerPrefs and, on any launch after the one that saved the ShowTopRightButtons key, snaps the
 * menu closed without animation. OnClickButton dispatches clicks by name string, opening popups
 * under the Canvas-tagged object or loading the Home scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TopRightButtonController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the most recently awakened controller is the one reachable here.
    /// </summary>
    public static TopRightButtonController Instance;
    /// <summary>
    /// False from the start of a show or hide until SetEnableClick runs 0.35 s later.
    /// </summary>
    private bool m_clickEnable = true;
    public Image btnList;
    public Image btnAudio;
    public Image btnRateus;
    public Image btnHome;
    public Image btnReset;
    public Image btnShop;
    public Image btnMoregame;    
    public Image btnLike;
    public Sprite btnCloseSprite;
    public Sprite btnOpenSprite;
    /// <summary>
    /// Saved in Start and used as the point every collapsing button slides back to.
    /// </summary>
    private Vector2 btnListPos;
    /// <summary>
    /// Starts true because on the first launch Start leaves the buttons where they are.
    /// </summary>
    private bool m_listOpened = true;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Must be read before SetButtonHide runs, because that method moves buttons onto this
        // point.
        btnListPos = btnList.rectTransform.anchoredPosition;
        int audio = PlayerPrefs.GetInt("audio", 1);
        btnAudio.GetComponent<Toggle>().isOn = audio == 1;
        // Audio on makes the image transparent (alpha 0), audio off makes it opaque;
        // OnAudioButtonChange applies the same rule.
        btnAudio.GetComponent<Image>().color = audio == 1 ? new Color(1f, 1f, 1f, 0f) : new Color(1f, 1f, 1f, 1f);
        // The listener is added after isOn is set, so restoring the saved value here does not play
        // a sound or write PlayerPrefs.
        btnAudio.GetComponent<Toggle>().onValueChanged.AddListener(OnAudioButtonChange);
        // Only the key's presence is checked and its value is never read, so the first launch
        // shows the menu open and every later launch starts it closed.
        if (PlayerPrefs.HasKey("ShowTopRightButtons"))
        {
            SetButtonHide();
        }
        else
        {
            PlayerPrefs.SetInt("ShowTopRightButtons", 1);
            PlayerPrefs.Save();//show the button first.
        }
    }

    public void ShowButtons()
    {
        m_clickEnable = false;
        // Clicks come back 0.35 s later, just after the 0.3 s tweens end.
        Invoke("SetEnableClick", 0.35f);
        // btnMoregame and btnShop are never deactivated in this class, so only these five are
        // reactivated before tweening out from where the hide left them.
        btnAudio.gameObject.SetActive(true);
        btnRateus.gameObject.SetActive(true);
        btnLike.gameObject.SetActive(true);
        btnHome.gameObject.SetActive(true);
        btnReset.gameObject.SetActive(true);
        btnAudio.rectTransform.DOAnchorPosY(-467, 0.3f).SetEase(Ease.OutBack);
        btnRateus.rectTransform.DOAnchorPosY(-161, 0.3f).SetEase(Ease.OutBack);
        btnLike.rectTransform.DOAnchorPosY(-261, 0.3f).SetEase(Ease.OutBack);
        btnMoregame.rectTransform.DOAnchorPosY(-476, 0.3f).SetEase(Ease.OutBack);
        btnReset.rectTransform.DOAnchorPosY(-365, 0.3f).SetEase(Ease.OutBack);
        // Home and Shop slide out horizontally, while the other buttons drop vertically to fixed Y
        // offsets.
        btnHome.rectTransform.DOAnchorPosX(160, 0.3f).SetEase(Ease.OutBack);
        if (btnShop)
        {
            btnShop.rectTransform.DOAnchorPosX(265, 0.3f).SetEase(Ease.OutBack);
        }

        btnList.sprite = btnCloseSprite;
        m_listOpened = true;
    }

    public void HideButtons()
    {
        m_clickEnable = false;
        Invoke("SetEnableClick", 0.35f);
        // Each button deactivates only in its tween's OnComplete, so it stays visible while it
        // slides back.
        btnAudio.rectTransform.DOAnchorPos(btnListPos, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            btnAudio.gameObject.SetActive(false);
        });
        btnRateus.rectTransform.DOAnchorPos(btnListPos, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            btnRateus.gameObject.SetActive(false);
        });
        btnLike.rectTransform.DOAnchorPos(btnListPos, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            btnLike.gameObject.SetActive(false);
        });
        btnHome.rectTransform.DOAnchorPos(btnListPos, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            btnHome.gameObject.SetActive(false);
        });
        btnReset.rectTransform.DOAnchorPos(btnListPos, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            btnReset.gameObject.SetActive(false);
        });
        if (btnShop)
        {
            // Shop stays active and only slides back to X 160, the X that Home opens to.
            btnShop.rectTransform.DOAnchorPosX(160, 0.3f).SetEase(Ease.InBack);
        }

        btnList.sprite = btnOpenSprite;
        m_listOpened = false;
        // Moregame is not collapsed; it only moves up to Y -77.
        btnMoregame.rectTransform.DOAnchorPosY(-77, 0.3f).SetEase(Ease.InBack);
    }

    /// <summary>
    /// Reaches the same end state as HideButtons at once, with no tween and no click lock, for use
    /// at startup.
    /// </summary>
    private void SetButtonHide()
    {
        btnAudio.rectTransform.anchoredPosition = this.btnListPos;
        btnAudio.gameObject.SetActive(false);
        btnRateus.rectTransform.anchoredPosition = this.btnListPos;
        btnRateus.gameObject.SetActive(false);
        btnLike.rectTransform.anchoredPosition = this.btnListPos;
        btnLike.gameObject.SetActive(false);
        btnHome.rectTransform.anchoredPosition = this.btnListPos;
        btnHome.gameObject.SetActive(false);
        btnReset.rectTransform.anchoredPosition = this.btnListPos;
        btnReset.gameObject.SetActive(false);
        if (btnShop)
        {
            // The same closed X, 160, that HideButtons tweens it to.
            btnShop.rectTransform.anchoredPosition = new Vector2(160, btnShop.rectTransform.anchoredPosition.y);
        }
        btnList.sprite = btnOpenSprite;
        m_listOpened = false;
        btnMoregame.rectTransform.anchoredPosition = new Vector2(btnMoregame.rectTransform.anchoredPosition.x, -77);
    }

    private void SetEnableClick()
    {
        m_clickEnable = true;
    }

	/// <summary>
	/// Ignores clicks while a toggle animation runs or while the component is disabled; names not
	/// listed below do nothing.
	/// </summary>
	public void OnClickButton (string btnName) {
        if (!m_clickEnable || !enabled)
        {
            return;
        }
        switch (btnName)
        {
            case "ButtonList":
                if (m_listOpened)
                {
                    AudioManager.Instance.PlaySoundEffect("UI/menu_close", 1, 0);
                    HideButtons();
                }
                else
                {
                    AudioManager.Instance.PlaySoundEffect("UI/menu_open", 1, 0);
                    ShowButtons();
                }
                break;
            case "ButtonRateus":                
                AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
                // Popups are loaded from Resources, parented to the object tagged Canvas, then set
                // to unit scale at its local origin.
                RateUsPopUp rateObj = Instantiate(Resources.Load<RateUsPopUp>("RateUsPopUp"));
                rateObj.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
                rateObj.transform.localScale = Vector3.one;
                rateObj.transform.localPosition = Vector3.zero;
                break;
            case "ButtonHome":
                AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
                Loading loadObj = Instantiate(Resources.Load<Loading>("Loading"));
                // The target scene is set straight after Instantiate, in the same frame.
                loadObj.nextScene = "Home";
                break;
            case "ButtonReset":
                AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
                this.ResetGame();
                break;
            case "ButtonLike":
                AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
                Application.OpenURL("https://www.facebook.com/dorlavik");
                break;
            case "ButtonIAP":
                AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
                Transform iapPopObj = Instantiate(Resources.Load<Transform>("IapPopUp"));
                iapPopObj.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
                iapPopObj.localScale = Vector3.one;
                iapPopObj.localPosition = Vector3.zero;
                break;
            case "ButtonMoreGame":
                AudioManager.Instance.PlaySoundEffect("UI/moregame", 1, 0);
                break;
        }        
    }

    /// <summary>
    /// Nothing is reset until the confirm popup answers: cancelling does nothing, while confirming
    /// resets map unlocks and game data and then loads Home.
    /// </summary>
    private void ResetGame()
    {
        ConfirmPopUpController popUpController = ConfirmPopUpController.CreateAlert();
        popUpController.Show("Are you sure you want to reset this game?", (confirmed) =>
        {
            if (confirmed)
            {
                UnlockManager.instance.ResetMapLevel();
                GameManager.Instance.ResetAll();
                Loading loadObj = Instantiate(Resources.Load<Loading>("Loading"));
                loadObj.nextScene = "Home";
            }
        });
    }

    /// <summary>
    /// The isOn assignment repeats a value the Toggle already holds, so it does not raise
    /// onValueChanged again. Mute is both saved and applied at once through AudioListener.volume.
    /// </summary>
    public void OnAudioButtonChange(bool flag)
    {
        btnAudio.GetComponent<Image>().color = flag ? new Color(1f, 1f, 1f, 0f) : new Color(1f, 1f, 1f, 1f);
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1, 0);
        btnAudio.GetComponent<Toggle>().isOn = flag;
        PlayerPrefs.SetInt("audio", flag ? 1 : 0);
        AudioListener.volume = flag ? 1 : 0;
        PlayerPrefs.Save();
    }
}
