/*
 * Runs the level's closing sequence once the bag has been used. BagMove slides the bag into view
 * with its tip. ShowOV records progress in PlayerPrefs, clears the level buttons, shows the
 * bag-holding hand, and starts both the DialogOver coroutine and GameManager's texture fill for
 * Kylie. DialogOver fades the Overmask away and plays five dialogue blocks gated by the takl
 * flags, which OnClick skips by stopping, clearing flags and restarting. It ends by playing
 * particles and spawning a Loading object aimed at the Map scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Bone2D;

public class DialogOver4 : MonoBehaviour
{
    public Armature Alex;
    public Armature Kylie;
    public Transform A1;
    public Transform A2;
    public Transform K1;
    public Transform K2;
    public Transform K3;
    public Transform Bag;
    public Transform mask;
    public Transform baghand;
    public Transform bagtip;

    public Transform AirKylie;
    public Transform mapbutton;
    public Transform overButton;
    public Transform photobutton;
    public Transform firstUI;

    public Transform Overmask;
    public Transform bg4;
    public Transform bg6;
    public ParticleSystem overP;

    /// <summary>
    /// Line flags, cleared cumulatively by OnClick so a restarted DialogOver resumes at the first
    /// block still true.
    /// </summary>
    bool takl1 = true;
    bool takl2 = true;
    bool takl3 = true;
    bool takl4 = true;
    bool takl5 = true;

    void Start()
    {
        
    }

    void Update()
    {
        // The mask's alpha is taken from its local z every frame, so tweening z doubles as a fade:
        // z 1 gives full opacity and z 0 makes it invisible.
        Overmask.GetComponent<Image>().color = new Color(1, 1, 1, Overmask.localPosition.z);
    }
    public void ShowOV()
    {
        PlayerPrefs.SetInt("lv5", 1);
        // The compound assignment increments the static sixrateus and stores the new value; for
        // example 2 becomes 3 and 3 is saved under rateus.
        PlayerPrefs.SetInt("rateus", UnlockManager.sixrateus += 1);
        PlayerPrefs.Save();
        AudioManager.Instance.PlaySoundEffect("Tools/lv.4/包包");
        bagtip.gameObject.SetActive(false);
        Destroy(overButton.gameObject);
        photobutton.gameObject.SetActive(false);
        mapbutton.gameObject.SetActive(false);
        baghand.gameObject.SetActive(true);
        baghand.DOScale(0.7f, 0.5f);
        mask.gameObject.SetActive(true);
        // Hiding the bag and switching off its raycast target and UGUIDrag keeps it from being
        // picked up again during the closing dialogue.
        Bag.gameObject.SetActive(false);
        Bag.GetComponent<Image>().raycastTarget = false;
        Bag.GetComponent<UGUIDrag>().enabled = false;
        StartCoroutine("DialogOver");
        // Both coroutines run side by side; DialogOver does not wait for the texture fill.
        StartCoroutine(GameManager.Instance.FillTextures(Kylie));
    }
    public void destoryTip()
    {
        bagtip.gameObject.SetActive(false);
    }
    public void BagMove()
    {
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        firstUI.gameObject.SetActive(false);
        overButton.gameObject.SetActive(false);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
        bagtip.gameObject.SetActive(true);
        // The bag slides only along x, to local -228 over 0.5 s; the tip stays up until destoryTip
        // or ShowOV hides it.
        Bag.DOLocalMoveX(-228, 0.5f);
    }




    IEnumerator DialogOver()
    {
        if (takl1)
        {
            yield return new WaitForSeconds(0.5f);
            Overmask.gameObject.SetActive(true);
            bg4.gameObject.SetActive(false);
            // Because Update ties Overmask's alpha to its z, this 0.8 s move to z 0 acts as a
            // fade-out, with bg4 already hidden behind it.
            Overmask.DOLocalMoveZ(0, 0.8f);
            AirKylie.DOLocalMoveX(7.26f, 1f);
            yield return new WaitForSeconds(1f);
            Kylie.transform.DOLocalMoveX(-16.4f, 1f);
            yield return new WaitForSeconds(0.5f);
            K1.gameObject.SetActive(true);
            K1.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/5 - How do I look");
            Kylie.animIndex = 32f;
            yield return new WaitForSeconds(1.1f);
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            Alex.transform.DOLocalMoveX(12.1f, 1f);
            yield return new WaitForSeconds(0.5f);
        }
        // Alex's reply here has no voice clip. His animIndex stays at 7 before and after, and the
        // later block also returns him to 7 rather than 0.
        if (takl2)
        {
            A1.gameObject.SetActive(true);
            A1.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Alex.animIndex = 7f;
            yield return new WaitForSeconds(0.5f);
            A1.gameObject.SetActive(false);
            Alex.animIndex = 7f;
        }
        if (takl3)
        {
            K2.gameObject.SetActive(true);
            K2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/6 - Go and get ready for the game!");
            Kylie.animIndex = 33f;
            yield return new WaitForSeconds(1.9f);
            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl4)
        {
            K3.gameObject.SetActive(true);
            K3.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.4/7 - Win the game!!!");
            Kylie.animIndex = 34f;
            yield return new WaitForSeconds(1.3f);
            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        if (takl5)
        {
            A2.gameObject.SetActive(true);
            A2.DOScale(1, 0.5f);
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.4/4 - Sure I will");


            Alex.animIndex = 24f;
            yield return new WaitForSeconds(0.9f);
            A2.gameObject.SetActive(false);
            Alex.animIndex = 7f;
        }
        // Reached after all five blocks have played or been skipped; the 1 s wait lets the
        // particles and sound play before the loading object appears.
        overP.Play();
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        yield return new WaitForSeconds(1f);
        // Resources.Load fetches the prefab from a Resources folder and Instantiate makes the
        // scene copy; nextScene is set on that copy, not on the prefab asset.
        Loading loading = Resources.Load<Loading>("Loading");
        loading = Instantiate(loading);
        loading.nextScene = "Map";
    }

    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {


        if (evt.pressObject.name == "OSmask1")
        {
            Alex.transform.DOLocalMoveX(12.1f, 1f);
            StopCoroutine("DialogOver");
            takl1 = false;
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/5 - How do I look");
            StartCoroutine("DialogOver");

        }
        // Block two plays no audio, so unlike the other branches this one has no clip to stop.
        if (evt.pressObject.name == "Omask1")
        {
            StopCoroutine("DialogOver");
            takl2 = false;
            takl1 = false;
            A1.gameObject.SetActive(false);
            Alex.animIndex = 7f;
            StartCoroutine("DialogOver");
        }

        if (evt.pressObject.name == "OSmask2")
        {
            StopCoroutine("DialogOver");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/6 - Go and get ready for the game!");
            StartCoroutine("DialogOver");
        }
        if (evt.pressObject.name == "OSmask3")
        {
            StopCoroutine("DialogOver");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.4/7 - Win the game!!!");
            StartCoroutine("DialogOver");
        }
        // Clearing all five flags sends the restarted coroutine straight to the particle and
        // loading step.
        if (evt.pressObject.name == "Omask2")
        {
            StopCoroutine("DialogOver");
            takl2 = false;
            takl1 = false;
            takl3 = false;
            takl4 = false;
            takl5 = false;
            A2.gameObject.SetActive(false);
            Alex.animIndex = 7f;
            AudioManager.Instance.StopSoundEffect("Story/Alex/lv.4/4 - Sure I will");
            StartCoroutine("DialogOver");
        }

    }


}
