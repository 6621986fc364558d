/*
 * Runs the home page buttons. It opens the shop and rate-us popups under the Canvas, starts the
 * comic scene, and keeps the mute toggle in step with the stored audio preference. The "audio" key
 * holds 1 for sound on and 0 for muted, and the launch scene reads it back into
 * AudioListener.volume.
 */
using UnityEngine;
using DG.Tweening;
using ShareSpace;
using UnityEngine.UI;

public class HomePageUIController : MonoBehaviour
{
    public RectTransform btnShop;
    public RectTransform btnSound;
    public RectTransform btnPrivacy;
    public RectTransform btnRateus;

    private Vector2 m_logoPos;
    private Vector2 m_shopPos;
    private Vector2 m_soundPos;
    private Vector2 m_privacyPos;
    private Vector2 m_rateUsPos;

    private void Start()
    {
        // The layout positions ShowLogo tweens the buttons back to.
        m_shopPos = btnShop.anchoredPosition;
        m_soundPos = btnSound.anchoredPosition;
        m_privacyPos = btnPrivacy.anchoredPosition;
        m_rateUsPos = btnRateus.anchoredPosition;
		// The default of 1 means sound on. The toggle is on when muted, hence the inverted
		// comparison.
		int audio = PlayerPrefs.GetInt ("audio", 1);
        btnSound.GetComponent<Toggle>().isOn = (audio == 0);
        btnSound.GetComponent<Toggle>().onValueChanged.AddListener(OnAudioChange);
    }

    public void OnClickShop() {
        AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        Transform iap = Instantiate(Resources.Load<Transform>("IapPopUp"));
        // SetParent keeps the world transform, so the local scale and position are reset
        // afterwards to center the popup at unit scale.
        iap.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        iap.localScale = Vector3.one;
        iap.localPosition = Vector3.zero;

    }

    /// <summary>
    /// flag true means muted: it stores 0 and sets the listener volume to 0, then saves so the
    /// choice survives a restart.
    /// </summary>
    private void OnAudioChange(bool flag)
    {
        AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        btnSound.GetComponent<Toggle>().isOn = flag;
		PlayerPrefs.SetInt ("audio", flag ? 0 : 1);
        AudioListener.volume = (flag ? 0 : 1f);
		print ("OK");
		PlayerPrefs.Save ();
    }

    public void ShowLogo() {
        AudioManager.Instance.PlayMusic("UI/title");
        AudioManager.Instance.PlaySoundEffect("title");
        // Back to the layout positions taken in Start.
        btnPrivacy.DOAnchorPos(m_privacyPos, 0.5f);
        btnSound.DOAnchorPos(m_soundPos, 0.5f);
        btnShop.DOAnchorPos(m_shopPos, 0.5f);
        btnRateus.DOAnchorPos(m_rateUsPos, 0.5f);
    }

    public void ShowPrivacy() {
        AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        Application.OpenURL("http://www.dorlavik.net/privacy/");
    }

    public void ShowRateus() {
        AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        var rateus = Instantiate(Resources.Load<RateUsPopUp>("RateUsPopUp"));
        rateus.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        rateus.transform.localScale = Vector3.one;
        rateus.transform.localPosition = Vector3.zero;
    }

   
    public void ShowPlayButton() {
    }

    /// <summary>
    /// Uses the Loading2 prefab with showLoadingAlways off and heads to the Comic1 scene.
    /// </summary>
    public void OnClickPlay() {
        Loading loading = Instantiate(Resources.Load<Loading>("Loading2"));
        loading.showLoadingAlways = false;
        loading.nextScene = "Comic1";
    }
}
