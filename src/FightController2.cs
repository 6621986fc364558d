/*
 * Runs the same staged painting flow with line textures. Every seventh frame, Update compares the
 * MakeupTool's Progress with 0.2 × (count + 1). When that is passed, ChangeArrow moves the tool to
 * the next canvas and container, and a coroutine loads line_(count + 2).png as the tool's source
 * texture. After the fourth step, a sound plays, two planes are hidden, ok6 is shown and the
 * component disables itself.
 */
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;
using System;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using System.Collections;

public class FightController2 : MonoBehaviour
{
    public RenderTexturePainter[] arrow;
    public Transform[] painters;
    MakeupTool pen;

    int m_FrameCount;
    int count = 0;

    UGUIDrag mydrag;
    public RectTransform planell;
    public Transform plane2;
    public Transform ok6;
    #region paint
    void Start()
    {
        pen = GetComponent<MakeupTool>();
        mydrag = GetComponent<UGUIDrag>();
    }

    void Update()
    {
        if (m_FrameCount % 7 == 0)
        {
            if (pen.Progress >= 0.2f * (count + 1))
            {
                ChangeArrow();
                pen.transform.GetComponent<UGUIDrag>().BackPosition();
                pen.transform.GetComponent<Image>().raycastTarget = true;
            }
        }

        m_FrameCount++;
    }

    public void ChangeArrow()
    {
        // Once count hits 4, it is held at 3 so that arrow and painters stay indexed in range, and
        // polling stops so this branch and its sound run once.
        if (count == 4)
        {
            count = 3;
            enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/blink", 1f, 0f);
            planell.gameObject.SetActive(false);
            plane2.gameObject.SetActive(false);
            ok6.gameObject.SetActive(true);
        }
        string url = "module5/beizhan/line_" + (count + 2) + ".png";

        pen.painterCanvas = arrow[count];
        pen.containers[0] = painters[count];
        StartCoroutine(ChangeToolSourceTex(url, pen));

        count++;
    }

    //change texture
    IEnumerator ChangeToolSourceTex(string url, MakeupTool tool, int index = 0, Action callBack = null)
    {
        // The load is asynchronous, so the new source texture arrives some frames after
        // ChangeArrow has already switched canvas and container.
        var www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {

            if (index == 0 && tool.sourceTex) { }
            else if (index == 1 && tool.sourceTex2)
                Object.DestroyImmediate(tool.sourceTex2);
            Texture2D newTex = www.textureNonReadable;
            // Repeat wrapping tiles the texture wherever UVs fall outside 0 to 1.
            newTex.wrapMode = TextureWrapMode.Repeat;
            // With the default index 0, only sourceTex is replaced; index 1 targets sourceTex2,
            // whose previous texture is destroyed first.
            if (index == 0)
                tool.sourceTex = newTex;
            else if (index == 1)
                tool.sourceTex2 = newTex;
            if (callBack != null)
                callBack();
        }
        if (www.error != null && www.error.Length > 0)
        {
            print(www.error);
        }
        www.Dispose();
    }
    #endregion
}
