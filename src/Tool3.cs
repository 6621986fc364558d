/*
 * Lets the player pick three fragments with a dragged tool and drop each into a bin. Every seventh
 * frame it measures the distance from the drag trigger point to the three targets and to the bin.
 * Near an active target, that target hides, the held copy appears and the bin slides in. Near the
 * bin, hidden targets lose their sprites, the tool returns and count grows; three drops show ok3.
 * Arrows follow the tool Image's raycastTarget.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Tool3 : MonoBehaviour
{
    /// <summary>
    /// Checks run when the counter is a multiple of 7, e.g. frames 0, 7, 14, so reactions can lag
    /// up to six frames.
    /// </summary>
    int m_FrameCount = 0;
    public Transform[] taget;//即将取出的碎片 完整的目标的三个点
    public Transform rubsh;//图标

    public Transform ok3;
    private UGUIDrag drag;

    GameObject heldFragment;//放大的 隐藏的物体

    Vector3 restScale;
    public Transform UI1;
    public SpriteRenderer[] arrow;
    public Bone2D.Armature Alxe;
    int count = 0;
    // Use this for initialization
    void Start()
    {
        drag = GetComponent<UGUIDrag>();
        // Relies on hierarchy order: the held fragment must be the second child.
        heldFragment = transform.GetChild(1).gameObject;
        // Starting scale of the tool; seeing it again while holding is read as the tool being put
        // back, which cancels the pick.
        restScale = transform.GetComponent<RectTransform>().localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_FrameCount % 7 == 0)
        {
            float triggerPosi1 = Vector2.Distance(drag.triggerPos.position, taget[0].position);
            float triggerPosi2 = Vector2.Distance(drag.triggerPos.position, taget[1].position);
            float triggerPosi3 = Vector2.Distance(drag.triggerPos.position, taget[2].position);
            float triggerPosi4 = Vector2.Distance(drag.triggerPos.position, rubsh.position);

            //显示箭头
            if (GetComponent<Image>().raycastTarget == false)
            {
                for (int i = 0; i < arrow.Length; i++)
                {
                    arrow[i].enabled = true;
                }
            }
            // Arrows show while the Image ignores raycasts and hide once the bin drop turns
            // raycasts back on.
            if (GetComponent<Image>().raycastTarget == true)
            {
                for (int i = 0; i < arrow.Length; i++)
                {
                    arrow[i].enabled = false;
                }
            }

            // The third drop sets count to 3 and ok3 appears on the next check; resetting to 0
            // means three further drops would be needed to reach it again.
            if (count == 3)
            {
                count = 0;
                ok3.gameObject.SetActive(true);
            }
            // The !heldFragment.activeSelf test lets only one fragment be held at a time; the other two
            // branches stay blocked until the bin clears heldFragment.
            if (taget.Length > 0 && triggerPosi1 <= 0.6f && drag.enabled == true && !heldFragment.activeSelf && taget[0].gameObject.activeSelf == true)
            {
                heldFragment.SetActive(true);
                AudioManager.Instance.PlaySoundEffect("Tools/lv.2/使用镊子", 1f);
                taget[0].gameObject.SetActive(false);
                // The bin moves to local x 281 when a pick starts and back to x 1115 when the
                // fragment is dropped or cancelled.
                rubsh.DOLocalMove(new Vector3(281, -641, 0), 0.5f);
                Alxe.animIndex = 0;
            }

            if (taget.Length > 0 && triggerPosi2 <= 0.6f && drag.enabled == true && !heldFragment.activeSelf && taget[1].gameObject.activeSelf == true)
            {
                heldFragment.SetActive(true);
                taget[1].gameObject.SetActive(false);

                rubsh.DOLocalMove(new Vector3(281, -641, 0), 0.5f);
                AudioManager.Instance.PlaySoundEffect("Tools/lv.2/使用镊子", 1f);
                Alxe.animIndex = 0;
            }
            if (taget.Length > 0 && triggerPosi3 <= 0.6f && drag.enabled == true && !heldFragment.activeSelf && taget[2].gameObject.activeSelf == true)
            {
                heldFragment.SetActive(true);
                taget[2].gameObject.SetActive(false);
                rubsh.DOLocalMove(new Vector3(281, -641, 0), 0.5f);
                AudioManager.Instance.PlaySoundEffect("Tools/lv.2/使用镊子", 1f);
                Alxe.animIndex = 0;
            }

            // The drop needs UI1 at exactly unit scale as well as the tool within 1.1 of the bin.
            if (triggerPosi4 <= 1.1f && UI1.localScale == new Vector3(1, 1, 1))
            {
                // Indexes 0 to 2 directly, so taget must hold at least three entries.
                for (int i = 0; i < 3; i++)
                {

                    // Every hidden fragment loses its sprites, which marks it as dropped, so a
                    // cancelled pick does not show it again.
                    if (taget[i].gameObject.activeSelf == false)
                    {
                        taget[i].GetComponent<SpriteRenderer>().sprite = null;
                        taget[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
                        heldFragment.SetActive(false);
                        drag.BackPosition();
                        Alxe.animIndex = 7;
                        rubsh.DOLocalMove(new Vector3(1115, -641, 0), 0.5f);
                        GetComponent<Image>().raycastTarget = true;
                    }
                }
                // count rises once per passing check, however many hidden targets the loop
                // blanked.
                count++;
                AudioManager.Instance.PlaySoundEffect("UI/GlassCrackCrunch1", 1f);
            }
            // When the tool is back at its starting scale while holding, the pick is cancelled and
            // the fragments not yet dropped (still with a sprite) are re-shown.
            if (heldFragment.activeSelf == true && restScale == transform.GetComponent<RectTransform>().localScale)
            {
                heldFragment.SetActive(false);
                rubsh.DOLocalMove(new Vector3(1115, -641, 0), 0.5f);
                for (int j = 0; j < 3; j++)
                {
                    taget[j].gameObject.SetActive(taget[j].GetComponent<SpriteRenderer>().sprite != null);
                }
            }
        }
        m_FrameCount++;
    }
}
