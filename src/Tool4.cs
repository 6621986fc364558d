using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ice pack tool: one placement within 0.3 of the bump swaps its sprite after 3 seconds and
/// completes the step.
/// </summary>
public class Tool4 : MonoBehaviour
{

    int m_FrameCount = 0;
    public Sprite b2;//肿包
    public Transform taget;
    public Transform ok4;
    public Transform arrow;
    UGUIDrag drag;
    bool ready = true;
    public ParticleSystem ice;
    public Bone2D.Armature Alxe;

    // Use this for initialization
    void Start()
    {
        drag = GetComponent<UGUIDrag>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_FrameCount % 7 == 0)
        {
            float distance = Vector2.Distance(drag.dragTarget.position, taget.position);
            // Flag ready makes this fire only once; the drag is also disabled until the coroutine
            // returns the tool.
            if (distance <= 0.3f && ready == true)
            {
                ready = false;
                arrow.gameObject.SetActive(false);
                drag.enabled = false;
                StartCoroutine(change());
                AudioManager.Instance.PlaySoundEffect("Tools/lv.2/使用冰袋", 1f);
                ice.Play();
                Alxe.animIndex = 0;
            }
        }
        m_FrameCount++;
    }
    IEnumerator change()
    {
        // The 3 second wait lets the ice particles and sound play before the bump changes.
        yield return new WaitForSeconds(3f);
        taget.GetComponent<SpriteRenderer>().sprite = b2;
        drag.BackPosition();
        GetComponent<Image>().raycastTarget = true;
        ok4.gameObject.SetActive(true);
        Alxe.animIndex = 7;
    }
}
