/*
 * A yes/no popup that scales in over a fading mask. CreateAlert loads the popup prefab and parents
 * it under the Canvas-tagged object, then Show starts the open animation and registers a callback.
 * OnClickYES or OnClickNO records the answer and calls Close, which animates out, passes the
 * answer to the callback and destroys the popup. The component's enabled flag is the shared state:
 * Close clears it so later clicks are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class BackMapAlertPopController : MonoBehaviour
{
	public static BackMapAlertPopController instance;

	//弹出的时候背景渐变颜色
	public Image mask;
	//弹出界面
	public RectTransform container;

	public Transform banner;

	bool m_result;

	/// <summary>
	/// Starts fully transparent and at zero scale, so the tweens in Show grow the popup from
	/// nothing rather than snapping from its prefab look.
	/// </summary>
	void Awake()
	{
		Color tempColor = mask.color;
		tempColor.a = 0;
		mask.color = tempColor;
		container.localScale = Vector3.zero;
	}

	public event Action<bool> OnCallBack;

	public void Show(Action<bool> callBack)
	{
        Messenger.DispatchEvent("event_popup");


        Canvas mainCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
        if (mainCanvas)
        {
              // DontRequireReceiver means nothing is logged when no component on the canvas object
              // defines OnCameraStartmap.
              mainCanvas.SendMessage("OnCameraStartmap", SendMessageOptions.DontRequireReceiver);
        }
        
        mask.DOFade (0.5f, 0.25f);

		AudioManager.Instance.PlaySoundEffect (C.AUDIO_UI_POP_UP_OPEN);
		// The 0.2 s delay lets most of the 0.25 s mask fade run first; OutBack overshoots past
		// scale 1 before settling.
		container.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutBack).SetDelay (0.2f);
		// Uses +=, so calling Show twice registers both callbacks and each receives the single
		// answer given in Close.
		this.OnCallBack += callBack;
	}

	public void OnClickYES() {
		// This runs before the enabled check, so a click during the close animation can still
		// remove the banner object in the BANNER_SCENE_NAME scene.
		if(SceneManager.GetActiveScene().name == C.BANNER_SCENE_NAME && GameObject.FindGameObjectWithTag ("banner") ){
			Destroy (GameObject.FindGameObjectWithTag ("banner"));
		}
		// Close sets enabled to false, so only the first answer counts.
		if(this.enabled){
			AudioManager.Instance.PlaySoundEffect(C.AUDIO_BUTTON_COMMON);
			m_result = true;
			Close ();
		}
	}

	public void OnClickNO() {
		if(this.enabled){
			AudioManager.Instance.PlaySoundEffect(C.AUDIO_BUTTON_COMMON);
			m_result = false;
			Close ();
		}
	}
	void Close()
	{
		this.enabled = false;
		mask.DOFade (0, 0.25f);
		AudioManager.Instance.PlaySoundEffect (C.AUDIO_UI_POP_UP_CLOSE);
		// The answer is delivered about 0.3 s later, once the shrink finishes; listeners are
		// cleared before the object is destroyed.
		container.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
			if(this.OnCallBack != null) {
				this.OnCallBack(m_result);
			}
			this.OnCallBack = null;
			Destroy(gameObject);
		});
	}

	public static BackMapAlertPopController CreateAlert()
	{
		// Returns null if the prefab is absent. SetParent keeps world position by default, hence
		// the scale and position reset afterwards.
		RectTransform prefab = Resources.Load<RectTransform>("BackMapAlertPop");
		if(prefab)
		{
			RectTransform alert = Instantiate(prefab);
			alert.SetParent (GameObject.FindGameObjectWithTag("Canvas").transform);
			alert.localScale = Vector3.one;
			alert.localPosition = Vector3.zero;
			return alert.GetComponent<BackMapAlertPopController>();
		}
		return null;

	}

	void OnDestroy() {
		instance = null;
	}
}
