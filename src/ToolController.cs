/*
 * Watches the treatment steps each frame and runs the X-ray reveal. When all six yes marks are
 * active, over is shown, and Alex's animation index follows ProTip, the towel's raycastTarget and
 * yes1. While XRVo ignores raycasts the X-ray sound repeats. Check restores raycasts and starts
 * CheckDo, which flickers the bone image, returns the X-ray tool and shows ok2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ToolController : MonoBehaviour
{
    public Image towel;//毛巾
    public Image ok2;//毛巾打钩
    public Image XRImag;//腿部图片
    public Image XRVo;//透光板
    public SpriteRenderer gujia;
    public Transform yes1;
    public Transform yes2;
    public Transform yes3;
    public Transform yes4;
    public Transform yes5;
    public Transform yes6;
    public Transform over;
    public Transform ProTip;

    public DG.Tweening.DOTweenAnimation XR;


    public Bone2D.Armature Alex;
    bool musicXR = true;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // This method only turns over on; it never turns it off.
        if (yes1.gameObject.activeSelf && yes2.gameObject.activeSelf && yes3.gameObject.activeSelf && yes4.gameObject.activeSelf && yes5.gameObject.activeSelf && yes6.gameObject.activeSelf)
        {
            over.gameObject.SetActive(true);
        }

        if (ProTip.gameObject.activeSelf == true && towel.raycastTarget == false && yes1.gameObject.activeSelf == false)
        {
            Alex.animIndex = 0;
        }
        if (ProTip.gameObject.activeSelf == false && towel.raycastTarget == false)
        {
            Alex.animIndex = 7;
        }

        if (XRVo.raycastTarget == false)
        {
            // A coroutine starts every frame, but the musicXR flag lets only one play the clip per
            // 0.985 seconds; the rest end at once.
            StartCoroutine(PlayXR());
        }
        // musicXR false means a clip is mid-play, so it is cut off once raycasts return.
        if (XRVo.raycastTarget == true && musicXR == false)
        {
            AudioManager.Instance.StopSoundEffect("Tools/lv.2/x_ray");
        }
    }

    IEnumerator PlayXR()
    {
        if (musicXR)
        {
            musicXR = false;
            AudioManager.Instance.PlaySoundEffect("Tools/lv.2/x_ray", 1f);
            yield return new WaitForSeconds(0.985f);
            musicXR = true;
        }
    }

    public void Check()
    {
        XR.DOPlay();
        XRVo.raycastTarget = true;
        gujia.enabled = true;
        AudioManager.Instance.StopSoundEffect("Tools/lv.2/x_ray");
        AudioManager.Instance.PlaySoundEffect("Tools/lv.2/x_ray_revel", 1f);
        StartCoroutine(CheckDo());
    }

    public IEnumerator CheckDo()
    {
        // An active object tagged XRay must exist here, since the result is used with no null
        // check.
        GameObject xRayTool = GameObject.FindGameObjectWithTag("XRay");
        xRayTool.GetComponent<UGUIDrag>().enabled = false;
        Alex.animIndex = 0;
        yield return new WaitForSeconds(0.5f);
        // gujia goes off, on and off at half-second steps after Check turned it on.
        gujia.enabled = false;
        yield return new WaitForSeconds(0.5f);
        gujia.enabled = true;
        yield return new WaitForSeconds(0.5f);
        gujia.enabled = false;
        AudioManager.Instance.PlaySoundEffect("Tools/lv.2/x_ray_revel", 1f);
        AudioManager.Instance.PlaySoundEffect("Tools/lv.2/X光识别到断骨", 1f);
        yield return new WaitForSeconds(1.5f);
        XR.DOPause();
        xRayTool.GetComponent<UGUIDrag>().enabled = true;
        XRImag.color = new Color(1, 1, 1, 1);
        Alex.animIndex = 7;
        xRayTool.GetComponent<UGUIDrag>().BackPosition();
        xRayTool.GetComponent<Image>().raycastTarget = true;
        yield return new WaitForSeconds(1f);
        // ok2 appears 4 seconds after Check: 0.5 three times, then 1.5, then 1.
        ok2.transform.gameObject.SetActive(true);
    }
}
