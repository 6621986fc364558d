/*
 * Counts the five tools the player drops into the bag and opens the bag once all of them are in.
 * putinbag locks the dropped tool and spins its drag target two full turns after a 1 s delay. When
 * the spin completes it sends the tool home, marks it with its ok child and bumps mycount; at five
 * the tip appears and the bag's collider is enabled. Update keeps each tool's UGUIDrag off once
 * its ok marker is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class bagtool : MonoBehaviour
{

    public Material reset;
    CollisionTriggerTool toolTrigger;
    /// <summary>
    /// Number of completed drops. Nothing in this class resets it, and Tip appears only when it
    /// reaches exactly 5.
    /// </summary>
    int mycount;

    public Transform bag;
    public Transform ok1;
    public Transform ok2;
    public Transform ok3;
    public Transform ok4;
    public Transform ok5;
    public Transform Tip;
    public Transform TipBag;

    public UGUIDrag too1;
    public UGUIDrag tool2;
    public UGUIDrag tool3;
    public UGUIDrag tool4;
    public UGUIDrag tool5;

    public ParticleSystem dier;

    void Start()
    {

    }
    void Update()
    {
        if (ok1.gameObject.activeSelf)
        {
            if (too1.enabled)
                too1.enabled = false;
        }
        if (ok2.gameObject.activeSelf)
        {
            if (tool2.enabled)
                tool2.enabled = false;
        }
        if (ok3.gameObject.activeSelf)
        {
            if (tool3.enabled)
                tool3.enabled = false;
        }
        if (ok4.gameObject.activeSelf)
        {
            if (tool4.enabled)
                tool4.enabled = false;
        }
        if (ok5.gameObject.activeSelf)
        {
            if (tool5.enabled)
                tool5.enabled = false;
        }
        }

    public void putinbag(UGUIDrag tool)
    {
        tool.enabled = false;
        TipBag.gameObject.SetActive(false);
        AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
        // FastBeyond360 makes the +720° z target spin two whole turns instead of taking the
        // shortest path, and InBack gives a small backward wind-up. With the 1 s delay, the spin
        // ends 3.1 s after the drop.
        tool.dragTarget.DOLocalRotate(tool.transform.localEulerAngles + new Vector3(0, 0, 720), 2.1f, RotateMode.FastBeyond360)
            .SetEase(Ease.InBack).SetDelay(1)
            .OnComplete(() =>
            {
                tool.transform.GetComponent<CollisionTriggerTool>().colliders[0].enabled = false;
                tool.backEffect = UGUIDrag.DragBackEffect.TweenScale;
                tool.BackPosition();
                AudioManager.Instance.PlaySoundEffect("UI/blink");
                dier.Play();



                toolTrigger = tool.transform.GetComponent<CollisionTriggerTool>();//获取点的脚本并赋值
                if (toolTrigger.colliders != null)
                {

                    toolTrigger.colliders[0].transform.GetComponent<SpriteRenderer>().material = reset;
                    tool.transform.Find("ok").gameObject.SetActive(true);
                    mycount += 1;
                }
                if (mycount == 5)
                {
                    Tip.gameObject.SetActive(true);
                    bag.GetComponent<BoxCollider2D>().enabled = true;
                }
            });

    }

}
