using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Drags dragTarget with the pointer through the EventSystems drag handlers. While held the
/// target is scaled up by heldScale (1.2) and the Image's raycastTarget is off, which is how the tools
/// tell that they are held. A drag begins only while this component is enabled and the Image
/// still catches raycasts (as the EventSystem would); disabled, it ignores the drag and its
/// release, so a tool switched off on its target stays there. Releasing an enabled drag returns
/// the tool with BackPosition: back to where the drag began (its place at Awake before any drag),
/// at its resting scale (popping in from 0 with TweenScale), raycastTarget on and enabled again,
/// ready for the next use. isDragging is true from an accepted drag's start until its release or
/// BackPosition.
/// </summary>
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum DragBackEffect
    {
        None,
        TweenScale
    }

    public Transform dragTarget;
    public Transform triggerPos;
    public DragBackEffect backEffect = DragBackEffect.None;

    private const float heldScale = 1.2f;
    private Image m_Image;
    private Vector3 m_StartLocalPosition;
    private Vector3 m_StartScale;
    private bool m_Dragging;

    public bool isDragging
    {
        get { return m_Dragging && isActiveAndEnabled; }
    }

    void Awake()
    {
        if (dragTarget == null)
        {
            dragTarget = transform;
        }
        if (triggerPos == null)
        {
            triggerPos = dragTarget;
        }
        m_Image = GetComponent<Image>();
        m_StartLocalPosition = dragTarget.localPosition;
        m_StartScale = dragTarget.localScale;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isActiveAndEnabled || (m_Image && !m_Image.raycastTarget))
        {
            return;
        }
        m_Dragging = true;
        m_StartLocalPosition = dragTarget.localPosition;
        if (m_Image)
        {
            m_Image.raycastTarget = false;
        }
        dragTarget.localScale = m_StartScale * heldScale;
        MoveTo(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDragging)
        {
            MoveTo(eventData.position);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_Dragging)
        {
            return;
        }
        m_Dragging = false;
        if (isActiveAndEnabled)
        {
            BackPosition();
        }
    }

    public void BackPosition()
    {
        m_Dragging = false;
        enabled = true;
        dragTarget.localPosition = m_StartLocalPosition;
        if (backEffect == DragBackEffect.TweenScale)
        {
            dragTarget.localScale = Vector3.zero;
            dragTarget.DOScale(m_StartScale, 0.3f).SetEase(Ease.OutBack);
        }
        else
        {
            dragTarget.localScale = m_StartScale;
        }
        if (m_Image)
        {
            m_Image.raycastTarget = true;
        }
    }

    private void MoveTo(Vector2 screenPosition)
    {
        Vector3 world = Camera.main.ScreenToWorldPoint(screenPosition);
        world.z = dragTarget.position.z;
        dragTarget.position = world;
    }
}
