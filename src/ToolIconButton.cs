using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A tappable icon of the levels. A tap runs onClick, which the scene wires to its handler. A
/// disabled icon ignores taps; a locked one (isLocked as set in the scene, while the content is
/// not bought) opens the "IapPopUp" shop under the Canvas instead. Unlock opens it for good.
/// </summary>
public class ToolIconButton : MonoBehaviour, IPointerClickHandler
{
    public bool isLocked;
    public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (isLocked && !UnlockManager.instance.GetContentUnlockStatus())
        {
            Transform iap = Instantiate(Resources.Load<Transform>("IapPopUp"));
            iap.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
            iap.localScale = Vector3.one;
            iap.localPosition = Vector3.zero;
            return;
        }
        onClick.Invoke();
    }

    public void Unlock()
    {
        isLocked = false;
    }
}
