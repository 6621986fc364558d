/*
 * Plays the opening dialogue as one coroutine made of four segments, each gated by its own flag,
 * then unlocks the scene and destroys its own GameObject. Each segment shows A1 or one of K1 to K3
 * with a scale tween, plays a voice line and sets an armature animation index for a fixed time.
 * OnClick skips the segment on screen. It stops the coroutine, clears flags, undoes that segment's
 * visible state and restarts the coroutine by name, so the new run goes straight to the first
 * segment whose flag is still set.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DialogBegin : MonoBehaviour {


    //以骨骼动画制作
    public Bone2D.Armature Alex;
    public Bone2D.Armature Kylie;
    public Bone2D.Armature AlexO;
    public Transform A1;
    public Transform K1;
    public Transform K2;
    public Transform K3;
    public Transform bg;//开始动画遮罩
    public Transform UI1;//为开始游戏时显示隐藏的按钮所在框位置
    public Transform mapbutton;//照片和地图按钮
    public Transform dialogOver;//结束游戏显示出的后续界面
    public Transform photobutton;//照片和地图按钮
    public RectTransform mask;//开始游戏点击拖动遮罩
    /// <summary>
    /// Segment gates, all true at start. A skip clears them and nothing sets them back, so a
    /// restarted coroutine bypasses those segments from then on.
    /// </summary>
    bool takl1 = true;
    bool takl2 = true;
    bool takl3 = true;
    bool takl4 = true;
	// Use this for initialization
	void Start () {
        // The coroutine is started by its string name because OnClick stops it with that name, and
        // Unity only stops coroutines by name when they were started that way.
        StartCoroutine("BeginDialog");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //播放对话
    IEnumerator BeginDialog()
    {
        if (takl1)
        {
            // The three-second lead-in is inside the first segment, so a restart after any skip
            // does not wait again.
            yield return new WaitForSeconds(3);

            // These tweens run in DOTween, apart from the coroutine, so they still finish if a
            // skip stops the coroutine partway.
            Kylie.transform.DOLocalMoveX(-16.4f, 1);
            Alex.transform.DOLocalMoveX(15.7f, 1);

            yield return new WaitForSeconds(0.5f);

            K1.gameObject.SetActive(true);
            K1.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/1 - Oh my god! Are you okay");
            Kylie.animIndex = 16;

            yield return new WaitForSeconds(2f);

            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            yield return new WaitForSeconds(0.5f);
        }

        if (takl2)
        {
            Alex.animIndex = 16;
            A1.gameObject.SetActive(true);
            A1.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.2/1 - It's hurt badly");

            yield return new WaitForSeconds(1.1f);

            A1.gameObject.SetActive(false);
            Alex.animIndex = 0;

        }

        if (takl3)
        {
            K2.gameObject.SetActive(true);
            K2.DOScale(1, 0.5f);


            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/2 - You need some emergency treatment!");
            Kylie.animIndex = 17;


            // Kylie keeps index 17 after K2 hides, until the next segment sets 18 or an Smask2
            // skip sets 0.
            yield return new WaitForSeconds(2.1f);

            K2.gameObject.SetActive(false);
        }
        if (takl4)
        {
            K3.gameObject.SetActive(true);
            K3.DOScale(1, 0.5f);


            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/3 - Hold on");


            Kylie.animIndex = 18;
            yield return new WaitForSeconds(1f);
            Kylie.animIndex = 0;

            yield return new WaitForSeconds(2f);
        }
        // This is reached once all four segments have played or been skipped. The callback hides
        // bg, brings UI1 to full scale in 0.01 seconds and shows dialogOver.
        GamePageManager.gamePageInstance.ShowSceneLock("two9", () =>
         {
             bg.gameObject.SetActive(false);
             UI1.DOScale(1, 0.01f);
             dialogOver.gameObject.SetActive(true);
         });

        AlexO.gameObject.SetActive(true);
        Destroy(mask.gameObject);

        mapbutton.gameObject.SetActive(true);
        photobutton.gameObject.SetActive(true);

        // Destroying this GameObject also ends the coroutine and stops OnClick from firing, so the
        // intro cannot run twice.
        Destroy(gameObject);
    }

    //点击遮罩跳过当前对话
    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        // Segments that played to the end keep their flags set. So each mask after Smask1 also
        // clears every earlier flag, which keeps the restarted coroutine from replaying them.
        if (evt.pressObject.name == "Smask1")
        {
            StopCoroutine("BeginDialog");
            takl1 = false;
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/1 - Oh my god! Are you okay");
            StartCoroutine("BeginDialog");
        }
        if (evt.pressObject.name == "mask1")
        {
            StopCoroutine("BeginDialog");
            takl2 = false;
            takl1 = false;

            A1.gameObject.SetActive(false);
            Alex.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.2/1 - It's hurt badly");
            StartCoroutine("BeginDialog");
        }
        if (evt.pressObject.name == "Smask2")
        {
            StopCoroutine("BeginDialog");
            takl2 = false;
            takl1 = false;
            takl3 = false;

            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/2 - You need some emergency treatment!");
            StartCoroutine("BeginDialog");
        }
        if(evt.pressObject.name == "Smask3")
        {
            StopCoroutine("BeginDialog");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;

            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/3 - Hold on");
            StartCoroutine("BeginDialog");
        }
    }
}
