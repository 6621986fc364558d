/*
 * Fades three bruises as a swab rubs them and shows the result on a fill bar. trigger is called
 * with a CollisionTriggerTool, and the name of its current collider picks the bruise. That
 * bruise's counter climbs by one per call up to 100, raising its alpha and lowering the alpha of
 * its swelling and tip. The bar is the mean alpha of br1 to br3. Every seventh frame Update shows
 * ok5 once the bar is full and mirrors the tips to the tool's raycastTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Tool5 : MonoBehaviour
{
    int m_FrameCount = 0;

    public Sprite b2;//融化一半的冰棒

    public Sprite mianqiu1;//沾药的棉球
    public Sprite mianqiu2;//干净的棉球


    /// <summary>
    /// Filled from 0 to 1; Update treats 1 as done.
    /// </summary>
    public Image progress;//进度条
    int count = 0;//计数


    public Transform[] taget;
    /// <summary>
    /// Rub counters, 0 to 100, one per bruise; e.g. 50 calls on bruise_1 give hurt1 50 and collider
    /// alpha 0.5.
    /// </summary>
    float hurt1;
    float hurt2;
    float hurt3;
    public Transform ok5;
    public Transform Tip1;
    public Transform Tip2;
    public Transform Tip3;
    public SpriteRenderer swl1;
    public SpriteRenderer swl2;
    public SpriteRenderer swl3;
    public SpriteRenderer br1;
    public SpriteRenderer br2;
    public SpriteRenderer br3;
    bool T1 = false;
    bool T2 = false;
    bool T3 = false;
    UGUIDrag drag;
    bool a = true;

    /// <summary>
    /// Gate for the swab sound, held false while a clip plays out.
    /// </summary>
    bool playmusic = true;
    public Bone2D.Armature Alxe;
    // Use this for initialization
    void Start()
    {
        drag = GetComponent<UGUIDrag>();

    }
    bool notFinished = true;
    // Update is called once per frame
    void Update()
    {
        if (m_FrameCount % 7 == 0)
        {
            // notFinished makes the completion sound play once; count is never changed here, so the
            // count == 3 branch below does not fire.
            if (progress.fillAmount >= 1 && notFinished == true)
            {
                notFinished = false;
                ok5.gameObject.SetActive(true);
                AudioManager.Instance.PlaySoundEffect("UI/blink", 1f);
            }

            Vector3 tragetCast = drag.dragTarget.position;
            if (T1 == false)
            {
                // The tip shows while the tool's Image ignores raycasts and hides once raycasts
                // return; a true T flag freezes that tip.
                Tip1.gameObject.SetActive(!transform.GetComponent<Image>().raycastTarget);
            }
            if (T2 == false)
            {
                Tip2.gameObject.SetActive(!transform.GetComponent<Image>().raycastTarget);
            }

            if (T3 == false)
            {
                Tip3.gameObject.SetActive(!transform.GetComponent<Image>().raycastTarget);
            }

            float triggerPosi1 = Vector2.Distance(drag.dragTarget.position, taget[0].position);
            float triggerPosi2 = Vector2.Distance(drag.dragTarget.position, taget[1].position);
            float triggerPosi3 = Vector2.Distance(drag.dragTarget.position, taget[2].position);

            if (count == 3)
            {
                ok5.gameObject.SetActive(true);
            }
        }
        m_FrameCount++;
    }
    public void trigger(CollisionTriggerTool mianqiu)
    {
        // Started on every call; playMusic itself decides whether the sound plays.
        StartCoroutine(playMusic());
        if (mianqiu.currentCollider.transform.gameObject.name == "bruise_1")
        {
            hurt1++;
            // The clamp keeps every alpha within 0 to 1 however long the swab stays on.
            if (hurt1 >= 100)
            {
                hurt1 = 100;
            }
            mianqiu.currentCollider.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, hurt1 / 100f);
            swl1.color = new Color(1, 1, 1, 1 - hurt1 / 100f);
            // bruise_1 drives Tip3 and bruise_3 drives Tip1, so tips pair with bruises in reverse
            // order.
            Tip3.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - hurt1 / 100f);

        }
        if (mianqiu.currentCollider.transform.gameObject.name == "bruise_2")
        {
            hurt2++;
            if (hurt2 >= 100)
            {
                hurt2 = 100;
            }
            mianqiu.currentCollider.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, hurt2 / 100f);
            swl2.color = new Color(1, 1, 1, 1 - hurt2 / 100f);
            Tip2.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - hurt2 / 100f);
        }
        if (mianqiu.currentCollider.transform.gameObject.name == "bruise_3")
        {
            hurt3++;
            if (hurt3 >= 100)
            {
                hurt3 = 100;
            }
            mianqiu.currentCollider.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, hurt3 / 100f);
            swl3.color = new Color(1, 1, 1, 1 - hurt3 / 100f);
            Tip1.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - hurt3 / 100f);
        }
        // Computed after this call's alpha update; e.g. alphas 1, 0.5, 0 give 0.5.
        progress.fillAmount = (br1.color.a + br2.color.a + br3.color.a) / 3f;
    }

    /// <summary>
    /// Plays the swab sound at most once per 0.78 seconds; calls inside that window end at once.
    /// </summary>
    IEnumerator playMusic()
    {
        if (playmusic == true)
        {

            playmusic = false;
            AudioManager.Instance.PlaySoundEffect("SFX/swab", 1f);
            yield return new WaitForSeconds(0.78f);
            playmusic = true;
        }
    }
    /// <summary>
    /// After one second, swaps target i to b2 at half scale, returns the tool, resets its child
    /// image to mianqiu1 and turns raycasts back on.
    /// </summary>
    IEnumerator change(int i)
    {
        yield return new WaitForSeconds(1f);
        taget[i].GetComponent<SpriteRenderer>().sprite = b2;
        taget[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
        drag.BackPosition();
        transform.GetChild(0).GetComponent<Image>().sprite = mianqiu1;
        GetComponent<Image>().raycastTarget = true;
        Alxe.animIndex = 7;
    }

}
