/*
 * A yes/no confirmation popup with a message. CreateAlert instantiates it under the root Canvas,
 * Show sets the text, plays the open animation and adds a callback. The first click goes through
 * Close, which disables the component, shrinks the popup, reports the answer once and destroys it.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class ConfirmPopUpController : MonoBehaviour
{
	public static ConfirmPopUpController instance;
	//弹出的时候背景渐变颜色
	public Image mask;
	//弹出界面
	public RectTransform container;
	//信息文本
	public Text txtInfo;

	void Awake()
	{
		// The most recently created popup overwrites this; OnDestroy clears it, even if a newer
		// popup has taken its place.
		instance = this;
		Color tempColor = mask.color;
		tempColor.a = 0;
		mask.color = tempColor;
		container.localScale = Vector3.zero;
	}
	//有回调
	public event Action<bool> OnCallBack;

	//与回调一起用
	public void Show(string info,Action<bool> callBack)
	{
		// A null or empty message keeps whatever text the prefab already shows.
		if (!string.IsNullOrEmpty(info))
		{
			txtInfo.text = info;
		}
        Messenger.DispatchEvent("event_popup");

        AudioManager.Instance.PlaySoundEffect(C.AUDIO_UI_POP_UP_OPEN);
		// Resets the scale again so the OutBack grow always starts from zero, even if Show is
		// called while a tween is running.
		this.container.localScale = Vector3.zero;
		this.OnCallBack += callBack;

		mask.DOFade(0.5f,0.25f);
		container.DOScale(Vector3.one ,0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
	}

	bool m_result;

	public void OnClickYES() {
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
		AudioManager.Instance.PlaySoundEffect (C.AUDIO_UI_POP_UP_CLOSE);
		this.enabled = false;

		mask.DOFade(0,0.25f);
		container.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>{
			if(this.OnCallBack != null) {
				this.OnCallBack(m_result);
			}
			this.OnCallBack = null;
			Destroy(gameObject);
		});
	}

	//创建一个新的确认信息面板
	public static ConfirmPopUpController CreateAlert()
	{
		RectTransform prefab = Resources.Load<RectTransform>("ConfirmPopUp");
		if(prefab)
		{
			RectTransform alert = Instantiate(prefab);
			// Looks up a root object literally named Canvas by path, unlike the other popups,
			// which find it by tag.
			alert.SetParent (GameObject.Find("/Canvas").transform);
			alert.localScale = Vector3.one;
			alert.localPosition = Vector3.zero;
			return alert.GetComponent<ConfirmPopUpController>();
		}
		return null;
	}

	void OnDestroy() {
		instance = null;
	}
}
