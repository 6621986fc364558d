/*
 * Plays the voiced closing exchange between Kylie (bubbles K1 to K5) and Alex (bubbles A1 to A3).
 * After the exchange it shows the replay, photo and map objects. Dialog6Over plays eight blocks in
 * a fixed order, and each block runs only while its takl flag is true. OnClick maps each tapped
 * mask name to one block. For a tap it stops the coroutine, clears that block's flag and every
 * earlier flag, hides the bubble, resets the pose, stops that line's voice and restarts. The
 * restarted coroutine then begins at the next block that still has its flag set.
 */
using Bone2D;
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class DialogOver6 : MonoBehaviour
{
    public Armature Alex;
    public Armature Kylie;
    //Alex
    public Transform A1;
    public Transform A2;
    public Transform A3;
    //Kylie
    public Transform K1;
    public Transform K2;
    public Transform K3;
    public Transform K4;
    public Transform K5;
    public Transform over;
    public Transform takephoto;
    public Transform map;
    /// <summary>
    /// The eight flags match the eight blocks in order. Nothing sets them back to true, so each
    /// skip lasts for the life of this object.
    /// </summary>
    bool takl1 = true;//是否需要播放这段对话
    bool takl2 = true;
    bool takl3 = true;
    bool takl4 = true;
    bool takl5 = true;
    bool takl6 = true;
    bool takl7 = true;
    bool takl8 = true;
    void Start()
    {
        StartCoroutine("Dialog6Over");
    }
    void Update()
    {
    }
    System.Collections.IEnumerator Dialog6Over()
    {
        if (takl1)//如果需要播放这段对话是
        {
            // The map hiding, Alex's activation and Kylie's 0.4 rescale are inside the first
            // block. They are not repeated after any skip, so the restarted coroutine relies on
            // them having already run.
            map.gameObject.SetActive(false);//地图消失
            Alex.transform.gameObject.SetActive(true);//alex s
            Kylie.transform.parent.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            yield return new WaitForSeconds(0.5f);
            K1.gameObject.SetActive(true);//显示
            // Each bubble tweens to scale 1 over 0.5 seconds. The wait after it has the same
            // length, so the voice line starts once the bubble is full size.
            K1.DOScale(1, 0.5f); 
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.6/2 - Wow Alex you really did a good job!!!");
            Kylie.animIndex = 36;

            // Each hold time after a voice line is chosen per line so the bubble stays until the
            // clip ends. For example, line one holds for 2.8 seconds after its 0.5-second grow.
            yield return new WaitForSeconds(2.8f);
            K1.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
        }
        if (takl2)
        {
            K2.gameObject.SetActive(true);//显示
            K2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.6/3 - You win the game!");
            Kylie.animIndex = 37;

            yield return new WaitForSeconds(1.7f);
            K2.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
        }
        if (takl3)
        {
            K3.gameObject.SetActive(true);//显示
            K3.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.6/4 - And, I wanna apologize to you. I made a huge mistake");
            Kylie.animIndex = 39;

            yield return new WaitForSeconds(4.55f);
            K3.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
        }
        if (takl4)
        {
            K4.gameObject.SetActive(true);//显示
            K4.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.6/5 - I'm so so so sorry");
            Kylie.animIndex = 39;

            yield return new WaitForSeconds(2.6f);
            K4.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            // This extra half second gives a pause before the turn passes to Alex.
            yield return new WaitForSeconds(0.5f);
        }
        if (takl5)
        {
            A1.gameObject.SetActive(true);//显示
            A1.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.6/1 - You know! I maybe not able win the game without your cheer");
            Alex.animIndex = 28;

            yield return new WaitForSeconds(3.2f);
            A1.gameObject.SetActive(false);//消失
            // Alex is cleared with pose -1, while Kylie is cleared with pose 0 throughout this
            // class.
            Alex.animIndex = -1;
        }
        if (takl6)
        {
            A2.gameObject.SetActive(true);//显示
            A2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            // Here the pose is set before the voice starts, the reverse of the other blocks.
            Alex.animIndex = 29;
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.6/2 - Yeah, sometimes, you are a pretty good sis");

            yield return new WaitForSeconds(2.5f);
            A2.gameObject.SetActive(false);//消失
            Alex.animIndex = -1;
        }
        if (takl7)
        {
            K5.gameObject.SetActive(true);//显示
            K5.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.6/7 - Come on~~~ Let's take picture together");
            Kylie.animIndex = 40;

            yield return new WaitForSeconds(2.2f);
            // Kylie keeps pose 40 after her last bubble closes. The line after the eighth block
            // resets her to 0.
            K5.gameObject.SetActive(false);//消失
        }
        // The eighth block shows and hides A3 with no voice clip of its own.
        if (takl8)
        {
            A3.gameObject.SetActive(true);//显示
            A3.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            A3.gameObject.SetActive(false);//消失

            yield return new WaitForSeconds(0.5f);
        }
        //播放完结束
        Kylie.animIndex = 0;
        // These three objects appear only when the coroutine reaches its end. A skip only moves
        // the coroutine forward, so they still appear after any skip.
        over.gameObject.SetActive(true);//显示重玩按键
        takephoto.gameObject.SetActive(true);//显示拍照按键
        map.gameObject.SetActive(true);//显示
    }
    /// <summary>
    /// For example, tapping OSmask3 during the third line clears takl1 to takl3, hides K3 and stops
    /// its clip. The restart then opens with the fourth line.
    /// </summary>
    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        if (evt.pressObject.name == "OSmask1")
        {
            StopCoroutine("Dialog6Over");
           takl1 = false;
            K1.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.6/2 - Wow Alex you really did a good job!!!");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "OSmask2")
        {
            StopCoroutine("Dialog6Over");
            takl2 = false; takl1 = false;
            K2.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.6/3 - You win the game!");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "OSmask3")
        {
            StopCoroutine("Dialog6Over");
            takl2 = false; takl1 = false; takl3 = false; 
            K3.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.6/4 - And, I wanna apologize to you. I made a huge mistake");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "OSmask4")
        {
            StopCoroutine("Dialog6Over");
            takl2 = false; takl1 = false; takl3 = false; takl4 = false; 
            K4.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.6/5 - I'm so so so sorry");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "Omask1")
        {
            StopCoroutine("Dialog6Over");
            takl2 = false; takl1 = false; takl3 = false; takl4 = false;takl5 = false;
            A1.gameObject.SetActive(false);//消失
           Alex.animIndex = -1;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.6/1 - You know! I maybe not able win the game without your cheer");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "Omask2")
        {
            StopCoroutine("Dialog6Over");
            takl2 = false; takl1 = false; takl3 = false; takl4 = false; takl5 = false; takl6 = false;
            A2.gameObject.SetActive(false);//消失
            Alex.animIndex = -1;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.6/2 - Yeah, sometimes, you are a pretty good sis");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "OSmask5")
        {
            StopCoroutine("Dialog6Over");
            takl2 = false; takl1 = false; takl3 = false; takl4 = false; takl5 = false; takl6 = false;takl7 = false;
            K5.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.6/7 - Come on~~~ Let's take picture together");
            StartCoroutine("Dialog6Over");
        }
        if (evt.pressObject.name == "Omask3")
        {
            StopCoroutine("Dialog6Over");
            takl2 =  false; takl1 = false; takl3 = false; takl4 = false; takl5 = false; takl6 = false; takl7 = false;takl8 = false; 
            A3.gameObject.SetActive(false);//消失
            // Skipping the last block leaves Alex on pose 7 instead of clearing him to -1.
            Alex.animIndex = 7;
            // The clip stopped here is the Cheese line that photo.photofind plays, not a clip
            // started in this class.
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.6/3 - Cheese");
            StartCoroutine("Dialog6Over");
        }

    }
}
