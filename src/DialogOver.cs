/*
 * Plays the closing dialogue of ten flag-gated segments, then a particle burst, then a load of the
 * Map scene. Show is the entry point. It saves progress to PlayerPrefs, disables the Over button,
 * hides the map, photo and UI1 elements, and starts DialogOverC by name. OnClick skips whatever
 * segment is showing. It stops that coroutine, clears the flag of that segment and of every
 * earlier one, hides the segment's elements, resets the armature index and stops its voice line.
 * Then it starts the coroutine again from the top.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class DialogOver : MonoBehaviour {
    public Bone2D.Armature Alex;
    public Bone2D.Armature Kylie;
    public Transform A1;
    public Transform A2;
    public Transform A3;
    public Transform A4;
    public Transform K1;
    public Transform K2;
    public Transform K2_1;
    public Transform K3;
    public Transform K4;
    public Transform K5;
    public Transform K6;
    public Transform lv2Alex;
    public Transform mapbutton;
    public Transform UI1;//为开始游戏时显示隐藏的按钮所在框位置
    public Transform photobutton;//照片和地图按钮
    public RectTransform Over;
    public ParticleSystem OverP;
    /// <summary>
    /// Segment gates for DialogOverC, one for each if block in order. Skips only ever clear them,
    /// so a cleared segment stays skipped for the life of this object.
    /// </summary>
    bool takl1 = true;
    bool takl2 = true;
    bool takl3 = true;
    bool takl4 = true;
    bool takl5 = true;
    bool takl6 = true;
    bool takl7 = true;
    bool takl8 = true;
    bool takl9 = true;
    bool takl10 = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //显示后续动画及给其它按钮隐藏
    public void Show()
    {
        // Stores 1 under the key lv3 and the pre-incremented UnlockManager.sixrateus under rateus,
        // so the static counter and the saved value stay equal. Save then writes both to disk
        // right away.
        PlayerPrefs.SetInt("lv3", 1);
        PlayerPrefs.SetInt("rateus", ++UnlockManager.sixrateus);
        PlayerPrefs.Save();

        // With the Button component on Over disabled, Over stops responding to presses while the
        // dialogue runs.
        Over.GetComponent<Button>().enabled = false;
        StartCoroutine("DialogOverC");
        lv2Alex.DOLocalMoveX(10.24f, 0.5f);

        photobutton.gameObject.SetActive(false);
        mapbutton.gameObject.SetActive(false);
        UI1.gameObject.SetActive(false);
    }
    IEnumerator DialogOverC()
    {
        // This wait is outside every segment. So each restart after a skip pauses one second
        // before the next remaining segment plays.
        yield return new WaitForSeconds(1);
        if (takl1)
        {
            //骨骼动画放置在画布的子物体上
            Alex.transform.SetParent(transform.GetChild(0));
            // After the reparenting, this local position and scale are in the space of this
            // transform's first child. The move to x 15.7 below is measured there too. Only this
            // segment reparents Alex, so a later skip of it leaves the new parent in place.
            Alex.transform.localPosition = new Vector3(-4.6f, 19.55184f, 0);
            Alex.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

            Kylie.transform.DOLocalMoveX(-16.4f, 1);
            Alex.transform.DOLocalMoveX(15.7f, 1);

            yield return new WaitForSeconds(0.5f);

            K1.gameObject.SetActive(true);
            K1.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/4 - Hey Alex. I think maybe you don't need to play soccer this weekend");
            Kylie.animIndex = 19;

            yield return new WaitForSeconds(3.8f);

            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            yield return new WaitForSeconds(0.5f);
        }

        if (takl2)
        {

            A1.gameObject.SetActive(true);
            A1.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.2/2 - Why, What are you talking about");
            Alex.animIndex = 17;
            yield return new WaitForSeconds(1.5f);
            A1.gameObject.SetActive(false);
            Alex.animIndex = 0;

        }

        if (takl3)
        {
            K2.gameObject.SetActive(true);
            K2.DOScale(1, 0.5f);


            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/5 - I mean, it's just a small game!");
            Kylie.animIndex = 20;


            yield return new WaitForSeconds(2.2f);

            K2.gameObject.SetActive(false);
        }
        // K2_1 appears without a scale tween. Kylie keeps index 20 from the previous segment until
        // this segment sets 0. After an OSmask2 skip the index is already 0 here.
        if (takl4)
        {
            K2_1.gameObject.SetActive(true);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/6 - You hurt so badly, it's better to take more rest!");


            yield return new WaitForSeconds(3.4f);

            K2_1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl5)
        {
            A2.gameObject.SetActive(true);
            A2.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            Alex.animIndex = 18;
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.2/3 - Shut up! You don't understand at all");

            yield return new WaitForSeconds(1.8f);
            A2.gameObject.SetActive(false);
            Alex.animIndex = 0;
        }
        if (takl6)
        {
            A3.gameObject.SetActive(true);
            A3.DOScale(1, 0.5f);


            yield return new WaitForSeconds(0.5f);

            Alex.animIndex = 19;
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.2/4 - I tried so hard and practice so long for this game");


            yield return new WaitForSeconds(2.9f);

            // Alex keeps index 19 after A3 hides, until segment seven sets 20; an Omask3 skip sets
            // it to 0 first.
            A3.gameObject.SetActive(false);

        }
        if (takl7)
        {
            A4.gameObject.SetActive(true);
            A4.DOScale(1, 0.5f);


            yield return new WaitForSeconds(0.5f);

            Alex.animIndex = 20;
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.2/5 - I hate you");


            yield return new WaitForSeconds(0.9f);

            A4.gameObject.SetActive(false);
            Alex.animIndex = 0;
            // Alex exits here. The Omask4 and OSmask4/5 skips repeat this move because a skip past
            // this block would otherwise leave him in place.
            Alex.transform.DOLocalMoveX(-4.6f, 1);
            yield return new WaitForSeconds(1f);
        }
        // This segment shows two elements in a row: K3 for one second with index 21, then K4 with
        // the voice line. That is why the OSmask4 and OSmask5 branch hides both.
        if (takl8)
        {
            K3.gameObject.SetActive(true);
            K3.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            Kylie.animIndex = 21;

            yield return new WaitForSeconds(0.5f);

            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            K4.gameObject.SetActive(true);
            K4.DOScale(1, 0.5f);


            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/7 - Did I hurt Alex's feeling.");
            Kylie.animIndex = 22;

            yield return new WaitForSeconds(1.8f);

            K4.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl9)
        {

            K5.gameObject.SetActive(true);
            K5.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/8 - I don't know that he took the game so seriously");
            Kylie.animIndex = 23;

            yield return new WaitForSeconds(2.8f);

            K5.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl10)
        {

            K6.gameObject.SetActive(true);
            K6.DOScale(1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.2/9 - I need to make it up for him");
            Kylie.animIndex = 23;

            yield return new WaitForSeconds(1.6f);

            K6.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        // No flag gates this closing tail, so a restart after even the last skip still reaches it
        // and loads the next scene.
        yield return new WaitForSeconds(1f);
        OverP.Play();
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        Kylie.transform.DOLocalMoveX(0.9f, 1);
        yield return new WaitForSeconds(0.5f);
        // Resources.Load finds the prefab named Loading in a Resources folder. nextScene is set
        // after Instantiate has run the new object's Awake but before Unity calls its Start.
        Loading loading = Instantiate<Loading>(Resources.Load<Loading>("Loading"));
        loading.nextScene = "Map";
    }

    //按下蒙板取消说话
    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        // Each branch stops DialogOverC by name before changing flags and starts it again last.
        // Each one clears the flag of its own segment plus every earlier one, because segments
        // that played through keep their flags set and a restart from the top would replay them.
        if (evt.pressObject.name == "OSmask1")
        {
            StopCoroutine("DialogOverC");
            takl1 = false;
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            // The voice line is stopped by the same path it was played with, since stopping the
            // coroutine does not silence audio that has already started.
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/4 - Hey Alex. I think maybe you don't need to play soccer this weekend");
            StartCoroutine("DialogOverC");
        }

        if (evt.pressObject.name == "Omask1")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;

            A1.gameObject.SetActive(false);
            Alex.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.2/2 - Why, What are you talking about");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "OSmask2")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;

            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/5 - I mean, it's just a small game!");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "OSmask3")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;

            // Kylie's index is reset here because segment four only sets it back to 0 after its
            // 3.4 second wait, which the stopped coroutine never reaches.
            K2_1.gameObject.SetActive(false);
            Kylie.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/6 - You hurt so badly, it's better to take more rest!");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "Omask2")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;

            A2.gameObject.SetActive(false);
            Alex.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.2/3 - Shut up! You don't understand at all");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "Omask3")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl6 = false;

            A3.gameObject.SetActive(false);
            Alex.animIndex = 0;

            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.2/4 - I tried so hard and practice so long for this game");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "Omask4")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl7 = false;
            takl6 = false;
            A4.gameObject.SetActive(false);
            Alex.animIndex = 0;
            Alex.transform.DOLocalMoveX(-4.6f, 1);
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.2/5 - I hate you");
            StartCoroutine("DialogOverC");
        }
        // Either mask skips segment eight, whichever of K3 or K4 is on screen. The move starts
        // before StopCoroutine, which changes nothing because tweens run apart from the coroutine.
        if (evt.pressObject.name == "OSmask4" || evt.pressObject.name == "OSmask5")
        {
            Alex.transform.DOLocalMoveX(-4.6f, 1);
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl7 = false;
            takl6 = false;
            takl8 = false;
            K3.gameObject.SetActive(false);
            K4.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/7 - Did I hurt Alex's feeling.");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "OSmask6")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl7 = false;
            takl6 = false;
            takl8 = false;
            takl9 = false;


            K5.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/8 - I don't know that he took the game so seriously");
            StartCoroutine("DialogOverC");
        }
        if (evt.pressObject.name == "OSmask7")
        {
            StopCoroutine("DialogOverC");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl7 = false;
            takl6 = false;
            takl8 = false;
            takl9 = false;
            takl10 = false;


            // Hides K5 as well as K6. After this branch every flag is cleared, so the restart runs
            // only the one-second wait and the closing tail.
            K5.gameObject.SetActive(false);
            K6.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.2/9 - I need to make it up for him");
            StartCoroutine("DialogOverC");
        }

    }
}
