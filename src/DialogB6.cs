/*
 * Plays Kylie's two voiced intro lines as the speech bubbles K1 and K2. After the lines it asks
 * GamePageManager to show the scene lock for "six", then removes the mask and itself. The DialogB
 * coroutine runs the lines in order, and the takl1 and takl2 flags record which lines are
 * finished. OnClick skips a line by stopping the coroutine, clearing that line's flag and every
 * earlier flag, and starting the coroutine again.
 */
using Bone2D;
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class DialogB6 : MonoBehaviour
{
    public Armature Kylie;
    public Transform K1;
    public Transform K2;
    public Transform mask;
    public Transform UIone;
    public Transform mapbutton;//地图按钮
    public Transform AirKylie;
    public Transform photobutton;
    /// <summary>
    /// Only OnClick changes these flags, and it only clears them, so a skipped line is never played
    /// again.
    /// </summary>
    bool takl1 = true;//是否需要播放这段对话
    bool takl2 = true;
    void Start()
    {
        StartCoroutine("DialogB");
    }
    void Update()
    {
    }
    IEnumerator DialogB()
    {

        if (takl1)//如果需要播放这段对话是
        {
            // Both lead-in waits are inside the first block, so a restart after skipping line one
            // also skips these 3.5 seconds.
            yield return new WaitForSeconds(3);
            yield return new WaitForSeconds(0.5f);
            K1.gameObject.SetActive(true);//显示
            // The bubble grows to scale 1 over 0.5 seconds, the same length as the next wait, so
            // it is full size when the voice starts.
            K1.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Tools/common for lv.3.4.6/9 - Wow");
            Kylie.animIndex = 35;

            yield return new WaitForSeconds(0.5f);
            K1.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
        }
        if (takl2)
        {
            K2.gameObject.SetActive(true);//显示
            K2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.6/1 - Oh my god! It's Alex");
            Kylie.animIndex = 35;

            yield return new WaitForSeconds(2.4f);
            K2.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            yield return new WaitForSeconds(1);
        }
        // The destroys below run as soon as ShowSceneLock returns. They do not wait for this
        // callback.
        GamePageManager.gamePageInstance.ShowSceneLock("six", delegate //关闭请求ui面板
        {
            mapbutton.gameObject.SetActive(true);//打开地图按钮
            photobutton.gameObject.SetActive(true);//打开拍照按钮
            UIone.gameObject.SetActive(true);
            AirKylie.gameObject.SetActive(true);
        });
        //播放完结束
        Destroy(mask.gameObject);
        Destroy(gameObject);
    }



    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        if (evt.pressObject.name == "Smask1")
        {
            // Stopping by the same string that Start used ends the running DialogB, so only one
            // copy runs after the restart.
            StopCoroutine("DialogB");
            takl1 = false;
            K1.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            StartCoroutine("DialogB");
        }
        if (evt.pressObject.name == "Smask2")
        {
            StopCoroutine("DialogB");
            takl1 = false;takl2 = false; 
            K2.gameObject.SetActive(false);//消失
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.6/1 - Oh my god! It's Alex");
            StartCoroutine("DialogB");
        }


        
    }
}
