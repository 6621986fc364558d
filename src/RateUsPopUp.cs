/*
 * Shows a rate-us popup that fades in a dark mask and scales its container up to the prefab's
 * size. Rating calls the plugin, records that the player has rated and closes the popup. Closing
 * shrinks the container and fades the mask, and it can spawn the RateUsPopUp2 prefab under the
 * canvas before destroying itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RateUsPopUp : MonoBehaviour 
{
	public Image mask;
    public Transform container;

	void Start()
	{
        Messenger.DispatchEvent("event_popup");
		mask.color = new Color(0f, 0f, 0f, 0f);
		// The prefab's own scale is kept as the target, so the pop-in ends at the designed size.
		Vector3 prefabScale = container.localScale;
		container.localScale = Vector3.zero;
		mask.DOFade(0.7f, 0.4f);
		AudioManager.Instance.PlaySoundEffect("UI/pop_up_open", 1f, 0.3f);
		container.DOScale(prefabScale, 0.57f).SetDelay(0.3f).SetEase(Ease.OutBack);
	}

    public void OnClickRateUs()
    {
        if (this.enabled)
        {
            AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0);
            PluginManager.Instance.RateUs();
            Debug.Log("BBBBBB");
            UnlockManager.instance.SaveRateused();
            OnClickClose(false);
        }
    }

    public void OnClickClose(bool isOpen2)
    {
        if (this.enabled)
        {
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0);
            // Disabling first makes any click during the closing animation do nothing.
            this.enabled = false;
            container.DOScale(0f, 0.5f).SetEase(Ease.InBack);
            mask.DOFade(0f, 0.3f).SetDelay(0.3f).OnComplete(() => 
            {
                
                // The follow-up popup is created in the fade's completion callback, only after
                // this one has faded out.
                if (isOpen2)
                {
                    RateUsPopUp rateUsPop2 = Instantiate<RateUsPopUp>(Resources.Load<RateUsPopUp>("RateUsPopUp2"));
                    rateUsPop2.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
                    rateUsPop2.transform.localScale = Vector3.one;
                    rateUsPop2.transform.localPosition = Vector3.zero;
                    
                }
                Destroy(this.gameObject); 
            });
        }
    }
}
