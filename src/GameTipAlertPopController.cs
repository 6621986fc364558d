/*
 * A one-button tip popup. CreateAlert places the prefab under the Canvas-tagged object, Show sets
 * the text, animates it in and adds a callback. OnClickClose runs Close once, and Close shrinks
 * the popup, invokes the callback with no value and destroys it.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class GameTipAlertPopController : MonoBehaviour
{
	public static GameTipAlertPopController instance;

	public Image mask;//弹出的时候背景渐变颜色
	public RectTransform container;//弹出界面
	public Text word;

	void Awake()
	{
		instance = this;
		Color tempColor = mask.color;
		tempColor.a = 0;
		mask.color = tempColor;
		container.localScale = Vector3.zero;
	}
	/// <summary>
	/// Stacks with +=, so each Show call adds one more listener, and every listener runs on close.
	/// </summary>
	public event Action OnCallBack;
	public void Show(string tip,Action callBack)
	{
        Messenger.DispatchEvent("event_popup");
        word.text=tip;
        mask.DOFade(0.5f,0.25f);
		AudioManager.Instance.PlaySoundEffect(C.AUDIO_UI_POP_UP_OPEN);
		container.DOScale(Vector3.one ,0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
		this.OnCallBack += callBack;

	}

	public void OnClickClose() {
		// Close disables the component, so repeated clicks during the shrink animation do nothing.
		if (this.enabled ) {
			AudioManager.Instance.PlaySoundEffect(C.AUDIO_BUTTON_COMMON);
			Close ();
		}
	}

	void Close()
	{
		this.enabled = false;
		mask.DOFade(0,0.25f);
		AudioManager.Instance.PlaySoundEffect(C.AUDIO_UI_POP_UP_CLOSE);
		// The callback runs only after the 0.3 s shrink completes; the object is then destroyed,
		// which ends its listeners.
		container.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
			if(this.OnCallBack != null) {
				this.OnCallBack();
			}
			Destroy(gameObject);
		});

	}

	public static GameTipAlertPopController CreateAlert()
	{
		// Returns null when the prefab can't be loaded.
		RectTransform prefab = Resources.Load<RectTransform>("GameTipAlertPop");
		if(prefab)
		{
			RectTransform alert = Instantiate(prefab);
			alert.SetParent (GameObject.FindGameObjectWithTag("Canvas").transform);
			alert.localScale = Vector3.one;
			alert.localPosition = Vector3.zero;
			return alert.GetComponent<GameTipAlertPopController>();
		}
		return null;
	}

	void OnDestroy() {
		instance = null;
	}
}
