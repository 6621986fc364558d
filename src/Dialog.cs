/*
 * Plays a three-line intro dialog for Kylie in one coroutine, then hands control to the scene.
 * Each line shows a speech bubble, scales it in, plays a voice clip and sets an animation index,
 * then hides the bubble. Three flags decide which lines still run. A tap on a skip mask clears
 * flags and restarts the coroutine, so it resumes at the next line. At the end Kylie slides back,
 * the scene lock shows, the buttons appear and the object destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Dialog : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Started by name so OnClick can stop and restart it with the same string; StopCoroutine
        // by name only stops coroutines started by name.
        StartCoroutine("DialogBegin");
    }
	public Bone2D.Armature Kylie;

    public Transform K1;
    public Transform K2;
    public Transform K3;
    public Transform mask;
    public Transform mapbutton;
    public Transform photobutton;
    public Transform firstUI;
	// Update is called once per frame
	void Update ()
    {
        
	}
    /// <summary>
    /// Skipping line n clears every flag up to n, so a restart skips all earlier lines.
    /// </summary>
    bool takl1 = true;
    bool takl2 = true;
    bool takl3 = true;
    IEnumerator DialogBegin()
    {
        if(takl1 == true)
        {
            // The opening delay and slide-in sit inside the first block, so a restart after
            // skipping line one starts straight at the second bubble.
            yield return new WaitForSeconds(3f);
            Kylie.transform.DOLocalMoveX(-16.4f,1f);
            yield return new WaitForSeconds(0.5f);
            K1.gameObject.SetActive(true);
            K1.DOScale(1f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.3/1 - OK, it's time to take the cheer work seriously", 1f);


            Kylie.animIndex = 25;
            yield return new WaitForSeconds(3.4f);
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
      
        if(takl2 == true)
        {
            K2.gameObject.SetActive(true);
            K2.DOScale(1f, 0.5f);

            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.3/2 - Let's see! Let me diy a huge banner!!", 1f);
            Kylie.animIndex = 26;
            yield return new WaitForSeconds(3.8f);
            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
   
        if (takl3 == true)
        {
            K3.gameObject.SetActive(true);
            K3.DOScale(1f, 0.5f);
            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.3/3 - He gonna like it!", 1f);
            Kylie.animIndex = 27;
            yield return new WaitForSeconds(1.8f);
            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;
        }
        Kylie.transform.DOLocalMoveX(0.9f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        // The lines below run at once; only firstUI waits for the scene-lock callback.
        GamePageManager.gamePageInstance.ShowSceneLock("three", ()=> {
            firstUI.gameObject.SetActive(true);
        });
  
        mask.gameObject.SetActive(false);
        mapbutton.gameObject.SetActive(true);
        photobutton.gameObject.SetActive(true);
        // Destroying the object also ends this coroutine and any further tap handling.
        Destroy(gameObject);
    }
    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
       if(evt.pressObject.name == "Smask1")
        {
            // Example: a tap on Smask1 during line one stops the run, hides K1, stops its clip and
            // restarts; with takl1 false the new run begins at line two.
            StopCoroutine("DialogBegin");
            takl1 = false;
            K1.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.3/1 - OK, it's time to take the cheer work seriously");
            StartCoroutine("DialogBegin");
        }
        if (evt.pressObject.name == "Smask2")
        {
            StopCoroutine("DialogBegin");

            takl1 = false;

            takl2 = false;
            K2.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.3/2 - Let's see! Let me diy a huge banner!!");
            StartCoroutine("DialogBegin");
        }
        if (evt.pressObject.name == "Smask3")
        {
            StopCoroutine("DialogBegin");

            takl1 = false;

            takl2 = false;
            takl3 = false;
            K3.gameObject.SetActive(false);
            Kylie.animIndex = 0;
            AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.3/3 - He gonna like it!");
            StartCoroutine("DialogBegin");
        }
    }
  
}
