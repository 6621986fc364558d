/*
 * Applies a cast with a dragged tool and lets the player swap its front picture. Every seventh
 * frame, if the drag target is within 0.3 of taget, the cast appears, two panels slide in and the
 * tool returns; back slides the panels out. Changecastfrot marks the step done and loads a new
 * front texture from streaming assets into the cast sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Tool6 : MonoBehaviour
{
    public Transform left1;
    public Transform left2;
    public Transform taget;
    public Transform ok6;

    UGUIDrag drag;
    int m_FrameCount = 0;

    public SpriteRenderer cast;
    public ParticleSystem castpartic;
    public Bone2D.Armature Alex;
    // Use this for initialization
    void Start()
    {
        drag = GetComponent<UGUIDrag>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_FrameCount % 7 == 0)
        {
            float distance = Vector2.Distance(drag.dragTarget.position, taget.position);
            // No one-shot flag: this fires on any check that finds the tool in range, and
            // BackPosition in the same pass moves it away.
            if (distance <= 0.3f)
            {
                AudioManager.Instance.PlaySoundEffect("Tools/lv.2/使用绷带", 1f);
                cast.transform.gameObject.SetActive(true);
                left1.DOLocalMoveX(-146, 0.5f);
                left2.DOLocalMove(new Vector3(-254, 7, 0), 0.5f);
                drag.BackPosition();
                Alex.animIndex = 0;
            }
        }
        m_FrameCount++;
    }
    //返回
    public void back()
    {
        left1.DOLocalMoveX(124, 0.5f);
        left2.DOLocalMove(new Vector3(-651, 7, 0), 0.5f);
    }

    public void Changecastfrot(string i)
    {
        ok6.gameObject.SetActive(true);
        AudioManager.Instance.PlaySoundEffect("UI/shiny", 1f);
        castpartic.Play();
        // Example: i "2" loads module2/cast_front/cast_front_2.png under the streaming assets
        // path.
        string url = "module2/cast_front/cast_front_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url, cast));
        Alex.animIndex = 7;
    }
    IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr, System.Action<bool> callBack = null)
    {
        var www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {
            // Only sprites this method made are destroyed: new sprites are named after this
            // transform, which CheckCanDestroySprite compares; any other sprite is just detached.
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && CheckCanDestroySprite(sr.sprite))
            {
                DestroyImmediate(sr.sprite.texture, false);
                DestroyImmediate(sr.sprite, false);
            }
            else sr.sprite = null;

            if (www.error == null || www.error.Length == 0)
            {
                var tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Repeat;
                // Whole texture, pivot at the center, 100 pixels per unit.
                sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100);
                sr.sprite.name = transform.name;
                tex.name = url;
                if (callBack != null) callBack(true);
            }
            else
            {
                print(www.error + " " + url);
                if (callBack != null) callBack(false);
            }
        }
        // The request is disposed on both the success and the error path.
        www.Dispose();
    }

    private bool CheckCanDestroySprite(Sprite sp)
    {
        if (transform.name == sp.name)
            return true;

        return false;
    }
}
