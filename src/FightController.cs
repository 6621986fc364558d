/*
 * Moves a painting exercise through arrow stages. Every seventh frame, Update checks the
 * MakeupTool's Progress against the next 0.2 step. Once it is passed, ChangeArrow points the tool
 * at the next painter canvas and container, and a coroutine loads the matching arrow texture into
 * the tool. After the fourth step, the first pen and plane give way to the second, and the
 * component disables itself.
 */
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;
using System;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using System.Collections;

public class FightController : MonoBehaviour
{
    public RenderTexturePainter[] arrow;
    public Transform[] painters;
    MakeupTool pen;

    int m_FrameCount;
    /// <summary>
    /// Counts completed stages and picks the Progress threshold, the arrow and painters entries,
    /// and the texture number, so both arrays need at least four entries.
    /// </summary>
    int count = 0;

    UGUIDrag mydrag;
    public RectTransform pen2;
    public RectTransform pen1;
    public Transform plane2;
    public Transform plane1;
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
            // The threshold grows with count: at count 0, Progress must reach 0.2, and at count 4
            // it must reach 1.0 (0.2 × 5).
            if (pen.Progress >= 0.2f * (count + 1))
            {
                ChangeArrow();
                // After each stage switch, the pen's UGUIDrag is reset with BackPosition, and its
                // Image is made to receive raycasts again.
                pen.transform.GetComponent<UGUIDrag>().BackPosition();
                pen.transform.GetComponent<Image>().raycastTarget = true;
            }
        }

        m_FrameCount++;
    }

    public void ChangeArrow()
    {
        // When count reaches 4, it is pinned at 3 so the index stays within bounds, the first pen
        // and plane are hidden and the second shown, and polling stops so this branch runs once.
        if (count == 4)
        {
            count = 3;
            enabled = false;
            pen1.gameObject.SetActive(false);
            plane1.gameObject.SetActive(false);
            pen2.gameObject.SetActive(true);
            plane2.gameObject.SetActive(true);
        }
        // The texture number runs two ahead of count: count 0 loads jiantou_2.png, and the pinned
        // final count of 3 loads jiantou_5.png.
        string url = "module5/beizhan/jiantou_" + (count + 2) + ".png";

        pen.painterCanvas = arrow[count];
        pen.containers[0] = painters[count];
        StartCoroutine(ChangeToolSourceTex(url, pen));

        count++;
    }

    //change texture
    IEnumerator ChangeToolSourceTex(string url, MakeupTool tool, int index = 0, Action callBack = null)
    {
        var www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {

            if (index == 0 && tool.sourceTex) { }
            else if (index == 1 && tool.sourceTex2)
                Object.DestroyImmediate(tool.sourceTex2);
            Texture2D newTex = www.textureNonReadable;
            newTex.wrapMode = TextureWrapMode.Repeat;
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
