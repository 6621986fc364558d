/*
 * Captures the current view and shows it in a popup, from which the player can save the image or
 * share it. Start works out the capture rectangle and hides the popup. It moves the canvas plane
 * away for the capture, reads the pixels, then restores everything, plays a white flash and shows
 * the photo. After that it encodes the capture to JPG bytes and writes a file. Saving uses those
 * bytes and the share buttons use the file path, so neither has an image until Start has finished.
 * Plugin result events are hooked only on Android and iOS while the component is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

public class PhotoPopUp : MonoBehaviour 
{
	public Image mask;
    public Transform container;
    public RawImage pic;
	public RectTransform photoIn;
    public GameObject logoPrefab;

    /// <summary>
    /// JPG bytes of the capture; null until Start encodes them, and cleared again in OnDestroy.
    /// </summary>
    private byte[] m_bytes;
    /// <summary>
    /// Path of the written screenshot, used by the share buttons; it stays null when there were no
    /// bytes to write.
    /// </summary>
    private string m_tempPath;
	private Rect m_rect;
    private GameObject m_camereZone;
	IEnumerator Start() 
	{
        Messenger.DispatchEvent("event_popup");
		// By default the whole screen is captured, in pixels.
		m_rect = new Rect(0, 0, Screen.width, Screen.height);
		//如果画面当中有截屏区域，则以它作为区域
        m_camereZone = GameObject.FindGameObjectWithTag("CameraZone");
        if (m_camereZone && m_camereZone.activeSelf)
		{
            // Child 0 marks the top-left corner and child 1 the bottom-right, because screen y
            // grows upward; a at (100, 700) and b at (900, 100) give x 100, y 100, width 800,
            // height 600.
            Vector3 a = m_camereZone.transform.GetChild(0).position;
            Vector3 b = m_camereZone.transform.GetChild(1).position;
			a = Camera.main.WorldToScreenPoint(a);
			b = Camera.main.WorldToScreenPoint(b);
			m_rect.x = a.x;
			m_rect.y = b.y;
			m_rect.width = b.x - a.x;
			m_rect.height = a.y - b.y;
		}
		// The preview keeps the capture's shape, so 800 by 600 gives an aspect ratio of 1.333.
		pic.GetComponent<AspectRatioFitter>().aspectRatio = m_rect.width / m_rect.height;
        // The popup is scaled to zero so it stays out of the screenshot, and it returns to full
        // size after the capture.
        transform.localScale = Vector3.zero;

        Canvas canvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
        float distance = canvas.planeDistance;
        // The original plane distance is kept in distance and put back after the capture, together
        // with the OnCameraOver message that pairs with OnCameraStart.
        canvas.planeDistance = 10000f;
        canvas.SendMessage("OnCameraStart", SendMessageOptions.DontRequireReceiver);
        GameObject logo = null;
        // Without an active capture zone, a logo is spawned at (6000, 3000) while the capture runs
        // and destroyed right after it.
        if (!m_camereZone || !m_camereZone.activeSelf)
        {
            logo = Instantiate<GameObject>(logoPrefab);
            logo.transform.position = new Vector3(6000, 3000, 0);
        }

		// ReadPixels reads the rendered frame, so the capture waits for end of frame; two waits
		// let the hidden popup and canvas changes show up in what is read.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Texture2D texture = Capture();

        if (logo)
        {
            Destroy(logo.gameObject);
        }
		yield return new WaitForEndOfFrame();
        transform.localScale = Vector3.one;
        canvas.planeDistance = distance;
        canvas.SendMessage("OnCameraOver", SendMessageOptions.DontRequireReceiver);

		// A temporary 2048-square image under the canvas acts as the flash, fading out over 0.75 s
		// after a 0.25 s delay and then destroying itself.
		GameObject go = new GameObject("__temp");
		Image flash = go.AddComponent<Image>();
		flash.rectTransform.sizeDelta = new Vector2(2048f, 2048f);
		go.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		flash.DOFade(0f, 0.75f).SetDelay(0.25f).OnComplete(() => 
		{
			Destroy(go);
		});
		yield return new WaitForSeconds(0.1f);
		pic.texture = texture;
		// The photo frame grows by the preview's size so that it wraps the picture.
		photoIn.sizeDelta += (pic.transform as RectTransform).sizeDelta ;
		yield return new WaitForSeconds(0.1f);
		// Encoded as JPG quality 90 and written to screenshot.jpg.
		m_bytes = texture.EncodeToJPG(90);
		m_tempPath = SaveToLocal();
	}

    private void OnEnable()
    {
        // OnDisable checks the same platforms, so every handler added here is removed again.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
			PluginManager.Instance.OnImageSaveFailed += this.OnImageSaveFailed;
			PluginManager.Instance.OnShareDidFailed += this.OnShareDidFailed;
			PluginManager.Instance.OnShareDidSuccessed += this.OnShareDidSuccessed;
			PluginManager.Instance.OnImageSaveSuccessed += this.OnImageSaveSuccessed;
		}
    }

    private void OnDisable()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
			PluginManager.Instance.OnImageSaveFailed -= this.OnImageSaveFailed;
			PluginManager.Instance.OnShareDidFailed -= this.OnShareDidFailed;
			PluginManager.Instance.OnImageSaveSuccessed -= this.OnImageSaveSuccessed;
			PluginManager.Instance.OnShareDidSuccessed -= this.OnShareDidSuccessed;
		}
    }

    private void OnShareDidSuccessed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Successefully shared.");
    }

    private void OnShareDidFailed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Fail to share. Please check your setting.");
    }

    private void OnImageSaveFailed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Fail to save. This app does not have the access to your photos or videos.");
    }

    private void OnImageSaveSuccessed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Saved succesfully.");
    }

	private Texture2D Capture()
	{
		// The texture size truncates the rectangle to whole pixels, so a width of 800.6 becomes
		// 800, and ReadPixels fills it from (0, 0).
		Texture2D texture = new Texture2D((int)m_rect.width, (int)m_rect.height, TextureFormat.RGB24, false);
		texture.ReadPixels(m_rect,0 ,0);
		texture.Apply();
		return texture;
	}

    public void OnClickClose()
    {
        // The enabled flag stops a second close while the closing animation runs.
        if (this.enabled)
        {
            AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0);
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0);
			this.enabled = false;
			container.DOScale(0f, 0.5f).SetEase(Ease.InBack);
			// The mask starts fading at 0.4 s, near the end of the 0.5 s shrink, and the popup
			// destroys itself once the fade completes.
			mask.DOFade(0f, 0.25f).SetDelay(0.4f).OnComplete(()=>{ Destroy(this.gameObject); });
		}
    }

    public void OnClickDown()
    {
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0f);
        // The permission callback is assigned rather than added, so only the handler from the
        // latest click runs; a denial reports a failure only on iOS.
        PluginManager.Instance.OnPermissionAction = (value) =>
        {
            if (value)
            {
                // Nothing to save before the capture is encoded or after the popup is gone.
                if (m_bytes != null)
                    PluginManager.Instance.sharePlugin.SaveImage("My Soccer Sis Sporty Adventure", m_bytes, m_bytes.Length);
            }
            else
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    OnImageSaveFailed();
                }
            }
        };
        PluginManager.Instance.RequestPermission();
    }

    public void OnClickFB()
    {
        // Sharing needs the written file; the Facebook share is passed an empty link.
        if (this.enabled && !string.IsNullOrEmpty(m_tempPath))
        {
			string url = string.Empty;
            PluginManager.Instance.sharePlugin.ShareToFacebook(url, m_tempPath);
        }
    }

    public void OnClickTwitter()
    {
        if (this.enabled && !string.IsNullOrEmpty(m_tempPath))
        {
			string url = string.Empty;
			// The download link is appended only when one is set.
			if (!string.IsNullOrEmpty(UnlockManager.downloadLink))
			{
				url += UnlockManager.downloadLink;
			}
            PluginManager.Instance.sharePlugin.ShareToTwitter("Amazing! Alex finally win the game! Cheer for him! " + url, m_tempPath);
        }
    }

    public void OnClickEmail()
    {
        if (this.enabled && !string.IsNullOrEmpty(m_tempPath))
        {
			string url = string.Empty;
			if (!string.IsNullOrEmpty(UnlockManager.downloadLink))
			{
				url += UnlockManager.downloadLink;
			}
            PluginManager.Instance.sharePlugin.ShareToEmail("My Soccer Sis Sporty Adventure", "Amazing! Alex finally win the game! Cheer for him!" + url, m_tempPath);
        }
    }

    /// <summary>
    /// In the editor the file goes next to the Assets folder by trimming the six characters of
    /// "Assets" from dataPath, so "/Project/Assets" becomes "/Project/screenshot.jpg"; other
    /// platforms use persistent data, and empty or missing bytes return null.
    /// </summary>
    private string SaveToLocal()
    {
        if (m_bytes != null && m_bytes.Length > 0)
        {
			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                string urlPath = Application.dataPath.Substring(0, Application.dataPath.Length - 6) + "/screenshot.jpg";
                File.WriteAllBytes(urlPath, m_bytes);
                return urlPath;
            }
            else
            {
                string urlPath = Application.persistentDataPath + "/screenshot.jpg";
                File.WriteAllBytes(urlPath, m_bytes);
                return urlPath;
            }
        }
        return null;
    }

    void OnDestroy()
    {
        // The captured texture was created at runtime, so it is destroyed together with the popup.
        Destroy(pic.texture);
        m_bytes = null;
    }
}
