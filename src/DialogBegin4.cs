/*
 * Plays a scripted seven-line conversation between Kylie and Alex as a coroutine, then hands
 * control back to the level UI. Each line is a block gated by one of the takl flags. OnClick lets
 * the player skip the line on screen: it stops the coroutine, clears that line's flag and every
 * earlier one, tidies the bubble, animation and audio, and starts the coroutine again so it
 * resumes at the next unplayed block. After the last block both characters slide to new positions,
 * the map and photo buttons appear and the scene lock is shown. The mask is then hidden and the
 * component destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Bone2D;

public class DialogBegin4 : MonoBehaviour
{
    public Armature Alex;
    public Armature Kylie;
    public Transform A1;
    public Transform A2;
    public Transform A3;
    public Transform K1;
    public Transform K2;
    public Transform K3;
    public Transform K4;
    public Transform mask;
    public Transform mapbutton;
    public Transform photobutton;
    public Transform firstUI;

    public Transform Air_Kylie;
    /// <summary>
    /// One flag per dialogue line, all true at start. A block runs only while its flag is true, and
    /// every OnClick branch clears flags from takl1 up to its own line, so the false flags always
    /// form a prefix.
    /// </summary>
    bool takl1 = true;
    bool takl2 = true;
    bool takl3 = true;
    bool takl4 = true;
    bool takl5 = true;
    bool takl6 = true;
    bool takl7 = true;


    // Start is called before the first frame update
    void Start()
    {
        // Started by name because OnClick stops it with StopCoroutine(string), which only stops
        // coroutines that were started with the string overload.
        StartCoroutine("DialogBegin");
    }

    void Update()
    {

    }
    IEnumerator DialogBegin()
    {
        // Every block follows the same pattern: show the bubble, let DOScale grow it to full size
        // over 0.5 s, start the voice clip and talking animation, hold for a fixed time, then hide
        // the bubble and set animIndex back to 0. This first block also waits 3 s and walks Kylie
        // in, so uninterrupted it takes 3+0.5+0.5+1.9+0.5 = 6.4 s.
        if (takl1)
        {
            yield return new WaitForSeconds(3f);
            Kylie.transform.DOLocalMoveX(-16.4f, 1f);
            yield return new WaitForSeconds(0.5f);
            K1.gameObject.SetActive(true);
            K1.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/1 - You seems getting better");
            Kylie.animIndex = 28f;
            yield return new WaitForSeconds(1.9f);
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            // Alex walks in at the end of Kylie's first line so he is in place before his reply in
            // the next block.
            Alex.transform.DOLocalMoveX(12.1f, 1f);
            yield return new WaitForSeconds(0.5f);
        }
        if (takl2)
        {
            A1.gameObject.SetActive(true);
            A1.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.4/1 - None of your business");
            Alex.animIndex = 21f;
            yield return new WaitForSeconds(1.2f);
            A1.gameObject.SetActive(false);
            Alex.animIndex = 0;
        }
        if (takl3)
        {
            K2.gameObject.SetActive(true);
            K2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/2 - Are you still mad at me");
            Kylie.animIndex = 29f;
            yield return new WaitForSeconds(1.6f);
            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl4)
        {
            A2.gameObject.SetActive(true);
            A2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.4/2 - Yea! I don't speak to someone who don't respect other's dream!");
            Alex.animIndex = 22f;
            yield return new WaitForSeconds(2.9f);
            A2.gameObject.SetActive(false);
            Alex.animIndex = 0;
        }
        if (takl5)
        {
            K3.gameObject.SetActive(true);
            K3.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/3 - Humm...sorry Alex! I didn't mean so.");
            Kylie.animIndex = 30f;
            yield return new WaitForSeconds(3.5f);
            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl6)
        {
            K4.gameObject.SetActive(true);
            K4.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/4 - I'll do a great cheer work today! Believe me!");
            Kylie.animIndex = 31f;
            yield return new WaitForSeconds(3f);
            K4.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl7)
        {
            A3.gameObject.SetActive(true);
            A3.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.4/3  - Maybe");
            Alex.animIndex = 23f;
            yield return new WaitForSeconds(0.9f);
            A3.gameObject.SetActive(false);
            Alex.animIndex = 0;
        }
        // Reached once every block has either played or been skipped; the 0.9 s wait lets the 1 s
        // slide tweens nearly finish before the buttons appear.
        Alex.transform.DOLocalMoveX(-4.6f, 1f);
        Kylie.transform.DOLocalMoveX(0.9f, 1f);
        yield return new WaitForSeconds(0.9f);
        photobutton.gameObject.SetActive(true);
        mapbutton.gameObject.SetActive(true);
        // The callback that reveals firstUI and Air_Kylie is handed to GamePageManager, so when it
        // runs is decided there, not by this coroutine.
        GamePageManager.gamePageInstance.ShowSceneLock("four", () =>
        {
            firstUI.gameObject.SetActive(true);
            Air_Kylie.gameObject.SetActive(true);

        });

        mask.gameObject.SetActive(false);  
            // Destroying this GameObject ends the coroutine and stops OnClick from receiving
            // further touches, so the dialogue cannot be restarted or skipped afterwards.
            Destroy(gameObject);
       

    }

    /// <summary>
    /// Picks the branch by the pressed object's name, one mask per dialogue line. StopCoroutine
    /// does not stop DOTween moves or scales that are already running.
    /// </summary>
    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        if (evt.pressObject.name == "Smask1")
        {
            // Restarting skips the whole first block, including the step that walks Alex in, so
            // that move is repeated here.
            Alex.transform.DOLocalMoveX(12.1f, 1f);
            StopCoroutine("DialogBegin");
            takl1 = false;
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/1 - You seems getting better");
            StartCoroutine("DialogBegin");

        }
        // Example: tapping mask1 while Alex's first line plays clears takl1 and takl2, so the
        // restarted coroutine begins directly at Kylie's second line (takl3).
        if (evt.pressObject.name == "mask1")
        {
            StopCoroutine("DialogBegin");
            takl2 = false;
            takl1 = false;
            A1.gameObject.SetActive(false);
            Alex.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.4/1 - None of your business");
            StartCoroutine("DialogBegin");
        }

        if (evt.pressObject.name == "Smask2")
        {
            StopCoroutine("DialogBegin");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/2 - Are you still mad at me");
            StartCoroutine("DialogBegin");

        }
        if (evt.pressObject.name == "mask2")
        {
            StopCoroutine("DialogBegin");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            A2.gameObject.SetActive(false);
            Alex.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.4/2 - Yea! I don't speak to someone who don't respect other's dream!");
            StartCoroutine("DialogBegin");
        }

        if (evt.pressObject.name == "Smask3")
        {
            StopCoroutine("DialogBegin");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/3 - Humm...sorry Alex! I didn't mean so.");
            StartCoroutine("DialogBegin");

        }
        if (evt.pressObject.name == "Smask4")
        {
            StopCoroutine("DialogBegin");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl6 = false;
            K4.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/4 - I'll do a great cheer work today! Believe me!");
            StartCoroutine("DialogBegin");

        }
        // This branch clears all seven flags, so the restart jumps straight to the closing
        // sequence.
        if (evt.pressObject.name == "mask3")
        {
            StopCoroutine("DialogBegin");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            takl7 = false;
            takl6 = false;
            A3.gameObject.SetActive(false);
            Alex.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.4/3  - Maybe");
            StartCoroutine("DialogBegin");

        }
    }








}
