/*
 * Takes a staged photo of Alex and Kylie. photofind plays the sounds, runs a two-step flash, gives
 * both characters random poses and starts delay. delay shows a popup under the Canvas, finds and
 * caches the tagged photo object, and slides Textrue up. After the slide it shows the photo again
 * and re-enables the photo button. openphoto brings the cached photo back to full size and
 * re-enables the button.
 */
using Bone2D;
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class photo : MonoBehaviour
{
	public Transform light;
	public Transform Textrue;
	public Transform Tip;
    public ToolIconButton takephoto;
    public Armature Alex;
    public Armature Kylie;
    GameObject photoObject;
    void Start()
    {

    }
    void Update()
    {
    }
    /// <summary>
    /// Disabling takephoto stops another shot from starting until delay's slide finishes or
    /// openphoto runs.
    /// </summary>
    public void photofind()
    {
        AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.6/3 - Cheese");
        AudioManager.Instance.PlaySoundEffect("UI/button_camera");
        StartCoroutine(Light());
        takephoto.enabled = false;
        Textrue.gameObject.SetActive(true);
        // The integer Random.Range excludes its upper bound, so Alex gets pose 4, 5 or 6.
        Alex.animIndex =Random.Range(4, 7);
        // pose is 3 to 6. Value 6 is remapped to pose 11, so Kylie gets 3, 4, 5 or 11.
        int pose = Random.Range(3, 7);
        if (pose != 6)
        {
            Kylie.animIndex = pose;
        }
        if(pose==6)
        {
            Kylie.animIndex = 11;
        }
        StartCoroutine(delay());
    }
    public void openphoto()//点击打开照片放大
    {
        // photoObject is set only inside delay. Calling this before the first shot's 0.3-second wait
        // throws a null reference.
        photoObject.SetActive(true);
        photoObject.transform.localScale = new Vector3(1, 1, 1);
        takephoto.enabled = true;
        Textrue.gameObject.SetActive(false);
        Textrue.localPosition = new Vector3(-4, 188, 0);
    }

    public void Oncpmplete()
    {
        Tip.gameObject.SetActive(false);
    }
    IEnumerator delay()
    {
        // The float Random.Range can return any value from 0.5 to 2 seconds, so the popup appears
        // after a random pause.
        yield return new WaitForSeconds(Random.Range(0.5f, 2f));
        Transform pop = Instantiate(Resources.Load<Transform>("PhotoPopUp"));
        // The popup is parented to the object tagged Canvas, then placed 50 units below centre at
        // unit scale.
        pop.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        pop.transform.localPosition = new Vector3(0, -50, 0);
        pop.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.3f);
        Alex.animIndex = 7;
        Kylie.animIndex = 0;
        // The find must happen while the object is still active, because FindGameObjectWithTag
        // skips inactive objects. It is cached in photoObject for later re-activation.
        GameObject tagged = GameObject.FindGameObjectWithTag("photo");
        photoObject = tagged;
        tagged.transform.localScale = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(0.3f);
        tagged.SetActive(false);
        // Textrue rises to y 390 over one second. Only then is the photo shown and the button
        // enabled again.
        Textrue.DOLocalMoveY(390, 1, false).OnComplete(() =>
        {

            photoObject.SetActive(true);
            photoObject.transform.localScale = new Vector3(1, 1, 1);
            takephoto.enabled = true;
            Textrue.gameObject.SetActive(false);
            Textrue.localPosition = new Vector3(-4, 280, 0);
        });


    }
    /// <summary>
    /// Flashes the light twice, first at half scale and then at full scale. Each state lasts 0.1
    /// seconds, so the flash takes 0.3 seconds in all.
    /// </summary>
    IEnumerator Light()
    {
        light.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        light.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        light.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        light.localScale = new Vector3(1f, 1f, 1f);
        light.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        light.gameObject.SetActive(false);
    }

}
