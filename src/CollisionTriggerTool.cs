using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on a dragged tool (with a UGUIDrag). Each frame the tool is held (UGUIDrag.isDragging:
/// an accepted drag, the drag still enabled) and the drag's triggerPos is over one of its enabled
/// colliders, it sets currentCollider to the first such collider and raises onTrigger with
/// itself; the scene wires that to a handler taking the tool (Tool5.trigger, DressUpController.comb,
/// ...). A locked tool (isLocked as set in the scene, while the content is not bought) cannot be
/// dragged and opens the "IapPopUp" shop when pressed; Unlock opens it for good.
/// </summary>
public class CollisionTriggerTool : MonoBehaviour, IPointerDownHandler
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent<CollisionTriggerTool>
    {
    }

    public Collider2D[] colliders;
    public bool isLocked;
    public TriggerEvent onTrigger = new TriggerEvent();

    public Collider2D currentCollider { get; private set; }

    private UGUIDrag m_Drag;
    private bool m_DragHeldByLock;

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
    }

    void Start()
    {
        if (IsLocked() && m_Drag)
        {
            m_Drag.enabled = false;
            m_DragHeldByLock = true;
        }
    }

    void Update()
    {
        if (!m_Drag || !m_Drag.isDragging || colliders == null)
        {
            return;
        }
        Vector2 point = m_Drag.triggerPos.position;
        foreach (Collider2D c in colliders)
        {
            if (c && c.enabled && c.gameObject.activeInHierarchy && c.OverlapPoint(point))
            {
                currentCollider = c;
                onTrigger.Invoke(this);
                return;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!IsLocked())
        {
            return;
        }
        Transform iap = Instantiate(Resources.Load<Transform>("IapPopUp"));
        iap.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        iap.localScale = Vector3.one;
        iap.localPosition = Vector3.zero;
    }

    public void Unlock()
    {
        isLocked = false;
        if (m_DragHeldByLock)
        {
            m_DragHeldByLock = false;
            m_Drag.enabled = true;
        }
    }

    private bool IsLocked()
    {
        return isLocked && !UnlockManager.instance.GetContentUnlockStatus();
    }
}
