using UnityEngine;

/// <summary>
/// Turns the pointer (mouse button 0, which Unity also drives from a touch; Input.touches are not
/// read) into messages for the scripts on this GameObject: OnDown, OnMove, OnUp and
/// OnClick(TouchEvent). The object under the pointer is the 2D collider that
/// Physics2D.OverlapPoint finds at Camera.main's world point.
/// Only a press that begins on a collider is followed (pressObject is never null in a message):
/// OnDown when it begins, OnMove each frame the pointer moves while held, OnUp on release
/// wherever it ends, then OnClick when the release is over the same object the press began on
/// (so pointerOnObject is that object too). While disabled it sends nothing and a press in
/// progress is forgotten.
/// </summary>
public class SpriteLayerInputManager : MonoBehaviour
{
    public class TouchEvent
    {
        public GameObject pressObject;
        public GameObject pointerOnObject;
    }

    private GameObject m_PressObject;
    private Vector3 m_LastPosition;

    void Update()
    {
        Vector3 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            m_PressObject = ObjectAt(position);
            m_LastPosition = position;
            if (m_PressObject)
            {
                Send("OnDown", m_PressObject);
            }
        }
        else if (Input.GetMouseButton(0) && m_PressObject && position != m_LastPosition)
        {
            m_LastPosition = position;
            Send("OnMove", ObjectAt(position));
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (m_PressObject)
            {
                GameObject onObject = ObjectAt(position);
                Send("OnUp", onObject);
                if (m_PressObject && onObject == m_PressObject)
                {
                    Send("OnClick", onObject);
                }
            }
            m_PressObject = null;
        }
    }

    void OnDisable()
    {
        m_PressObject = null;
    }

    private GameObject ObjectAt(Vector3 screenPosition)
    {
        Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(screenPosition));
        return hit ? hit.gameObject : null;
    }

    private void Send(string message, GameObject onObject)
    {
        TouchEvent evt = new TouchEvent();
        evt.pressObject = m_PressObject;
        evt.pointerOnObject = onObject;
        gameObject.SendMessage(message, evt, SendMessageOptions.DontRequireReceiver);
    }
}
