/*
 * Covers a locked map scene with a dimmed mask and a pulsing lock button, and offers an unlock
 * popup whose video callback can unlock it. Start animates the mask and button in and starts an
 * endless pulse. It then opens the popup once, and only after that enables the button and listens
 * for event_unlock_level. Unlocking saves the scene as unlocked and calls Remove, which stops the
 * pulse, animates everything out, invokes removed and destroys the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScenLockedController : MonoBehaviour 
{
	/// <summary>
	/// Set in Start and cleared once removal has finished.
	/// </summary>
	public static ScenLockedController Instance;
	private Tween m_yoyoTween;
	public Image mask;
    public Transform lockBtn;
	[HideInInspector]
	public string unlockId;
	public System.Action removed;
    private Vector3 m_LockSc;
	
	IEnumerator Start () 
	{
		Instance = this;
		m_LockSc = lockBtn.localScale;
        mask.color = new Color(0f, 0f, 0f, 0f);
		lockBtn.localScale = Vector3.zero;
		lockBtn.GetComponent<Button>().enabled = false;

		yield return mask.DOFade(0.7f, 0.25f).WaitForCompletion();
		yield return lockBtn.DOScale(m_LockSc, 0.5f).SetEase(Ease.OutBack).WaitForCompletion();
		m_yoyoTween = lockBtn.transform.DOScale(m_LockSc * 1.1f, 1f).SetLoops(-1, LoopType.Yoyo);

		yield return new WaitForEndOfFrame();

		ShowVideoAlert();
		lockBtn.GetComponent<Button>().enabled = true;
		Messenger.AddListener("event_unlock_level", Remove);
	}

	private void ShowVideoAlert()
	{
		string fullLevelPop = "IapMiniPopUp";
		Transform full = Instantiate<Transform>(Resources.Load<Transform>(fullLevelPop));
		full.SetParent(this.transform.parent);
		full.localScale = Vector3.one;
		full.localPosition = Vector3.zero;
		IapPopUp iapPopUp = full.GetComponent<IapPopUp>();
		iapPopUp.shopType = IapPopUp.IapShopType.Full_Level;
		iapPopUp.SetVideoUnlockCallback(unlockId, OnUnlock);
	}

	private void OnUnlock()
	{
		UnlockManager.instance.SaveMapSceneUnlocked(unlockId);
		AudioManager.Instance.PlaySoundEffect("UI/shiny", 1f, 0);
		Remove();
	}
	
	public void OnClickLock()
	{
		// The pulse tween is null before the intro finishes and after removal begins, so clicks in
		// those periods are ignored.
		if(this.enabled && m_yoyoTween != null)
		{
			AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0);
			ShowVideoAlert();
		}
	}

	public void Remove()
	{
		Messenger.RemoveListener("event_unlock_level", Remove);
		this.enabled = false;
		m_yoyoTween.Kill();
		m_yoyoTween = null;
		lockBtn.DOScale(0f, 0.4f).SetEase(Ease.InBack);
		mask.DOFade(0f, 0.25f).SetDelay(0.3f).OnComplete(()=> 
		{ 
			if(removed != null)
			{
				removed();
			}
			Destroy(this.gameObject); 
			Instance = null;
		});
	}
}
