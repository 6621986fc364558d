/*
 * Plays the level's opening dialogue as one coroutine: after three seconds Alex slides in, then
 * bubbles A1, A2 and A3 each pop in with a voice line and a talking animation index before Alex
 * returns to index 7. Afterwards the map and photo buttons appear, and
 * GamePageManager.ShowSceneLock is called with a callback that activates Air_Alex and UIfirst. The
 * mask and this object are then destroyed. Tapping mask1 to mask3 skips ahead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Dialog5 : MonoBehaviour {
    public Transform A1;
    public Transform A2;
    public Transform A3;
    public Transform mask;
    public Transform Air_Alex;
    public Transform UIfirst;
    public Transform mapbutton;
    public Transform photobutton;
	public Bone2D.Armature Alex;

    void Start () {
        // Started by name so OnClick can stop it with StopCoroutine and the same string.
        StartCoroutine("DialogBegin5");
    }

    void Update () {
    }
    /// <summary>
    /// Each flag lets one bubble block run; OnClick clears them so that a restarted coroutine skips
    /// the bubbles already shown or skipped.
    /// </summary>
    bool takl1 = true;
    bool takl2 = true;
    bool takl3 = true;
    IEnumerator DialogBegin5() {
        if(takl1) {
            yield return new WaitForSeconds(3f);
            Alex.transform.DOLocalMoveX(15.91f, 1f);
            yield return new WaitForSeconds(0.5f);
            A1.gameObject.SetActive(true);
            A1.DOScale(1f,0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.5/1 - Hu..I'm a bit nervous");
            Alex.animIndex = 25f;
            yield return new WaitForSeconds(1.9f);
            A1.gameObject.SetActive(false);
            Alex.animIndex = 7f;
        }
        if(takl2) {
            A2.gameObject.SetActive(true);
            A2.DOScale(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Alex.animIndex = 26f;
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.5/2 - But, I will try my best");
            yield return new WaitForSeconds(1.6f);
            A2.gameObject.SetActive(false);
            Alex.animIndex = 7f;
        }
        if(takl3) {
            A3.gameObject.SetActive(true);
            A3.DOScale(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Alex.animIndex = 27f;
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.5/3 - Wish my good luck");
            yield return new WaitForSeconds(2f);
            A3.gameObject.SetActive(false);
            Alex.animIndex = 7f;
        }
        photobutton.gameObject.SetActive(true);
        mapbutton.gameObject.SetActive(true);
        GamePageManager.gamePageInstance.ShowSceneLock("five", delegate
        {
            Air_Alex.gameObject.SetActive(true);
            UIfirst.gameObject.SetActive(true);
        });
        Destroy(mask.gameObject);
        Destroy(gameObject);
    }
	/// <summary>
	/// A tap on mask&lt;n&gt; stops the coroutine, clears flags 1 to n, hides that bubble, returns
	/// Alex to index 7, stops its voice line and restarts. Tapping mask2, for example, clears takl1
	/// and takl2, so the restart begins at A3 with no three-second wait.
	/// </summary>
	void OnClick(SpriteLayerInputManager.TouchEvent evt) {
        if(evt.pressObject.name == "mask1") {
            StopCoroutine("DialogBegin5");
            takl1 = false;
            A1.gameObject.SetActive(false);
            Alex.animIndex = 7f;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.5/1 - Hu..I'm a bit nervous");
            StartCoroutine("DialogBegin5");
        }
        if (evt.pressObject.name == "mask2") {
            StopCoroutine("DialogBegin5");
            takl2 = false;
            takl1 = false;
            A2.gameObject.SetActive(false);
            Alex.animIndex = 7f;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.5/2 - But, I will try my best");
            StartCoroutine("DialogBegin5");
        }
        if (evt.pressObject.name == "mask3") {
            StopCoroutine("DialogBegin5");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            A3.gameObject.SetActive(false);
            Alex.animIndex = 7f;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.5/3 - Wish my good luck");
            StartCoroutine("DialogBegin5");
        }
    }
}
