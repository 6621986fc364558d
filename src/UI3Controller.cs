/*
 * Drives a banner-decorating level. A slide-out tool panel lets the player tint the banner, set
 * its frame and pattern sprites, spawn stickers and text pieces, and sign it on a paint canvas; a
 * bag-zipping step then ends the level. UI buttons call ShowUI2 with a tool number to move that
 * tool's list into the second panel, and CloseUI2 to put it back. The Change* and pencolor methods
 * apply a choice and switch on the matching ok marker. Update watches those six markers to reveal
 * bannerOK, paints while the pen is active, and drags, pinches and rotates whatever OnDown
 * selected; bagready, OnClick and GameoverL3 then run the bag step, save progress and load the map
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Bone2D;
using System;

public class UI3Controller : MonoBehaviour
{
    private bool m_isEraser;
    /// <summary>
    /// Object currently being dragged, pinched or rotated by Update; set by OnDown and cleared by
    /// OnUp or, on mobile, when all fingers lift.
    /// </summary>
    private GameObject m_SelectedSticker;
    /// <summary>
    /// Second selection slot that OnDown fills from the same press as m_SelectedSticker; only OnUp
    /// reads it, to test the release position.
    /// </summary>
    private GameObject m_words;
    public SpriteRenderer banner;
    public Sprite bag_4;
    public Sprite bag_3;
    public Sprite bag_2;
    public Sprite bag_1;
    public RectTransform first;
    public RectTransform two;
    public RectTransform twoC;
    public RectTransform yanse;
    public RectTransform frameL;
    public RectTransform dwL;
    public RectTransform stickL;
    public RectTransform penL;
    public RectTransform pendrag;
    public RectTransform wordsL;
    public RectTransform firstbag;
    public RectTransform bannerOK;
    bool bagset = true;
    bool draw = true;
    public GameObject frame;
    public GameObject dw;
    public GameObject stick;
    public GameObject pen;
    public GameObject words;
    public RenderTexturePainter paintCanvas;
    /// <summary>
    /// ok1 to ok6 are completion markers, one per tool (colour, frame, pattern, sticker, text,
    /// pen); Update shows bannerOK once all six are active.
    /// </summary>
    public Transform ok1;
    public Transform ok2;
    public Transform ok3;
    public Transform ok4;
    public Transform ok5;
    public Transform ok6;
    public Transform bags;
    public Transform overgame;
    public Transform handtip;
    public Transform Airpen;
    public Transform TipPenC;
    public Transform PenD;
    /// <summary>
    /// Guards TipPenC so the pen-colour tip is shown only on the first pencolor call.
    /// </summary>
    bool tipPC = true;
    /// <summary>
    /// zoom1 and zoom2 become true when Zoom and Zoom1 finish, so each hint plays only for the
    /// first sticker and the first text piece.
    /// </summary>
    bool zoom1;
    bool zoom2;
    public ParticleSystem dier;
    public ParticleSystem overgameP;
    public ParticleSystem overgameP2;
    public Armature zoom;
    GameObject[] resetwordsS;
    GameObject[] resetstickS;
    public Transform penImage;
    private string c;
    /// <summary>
    /// Finger spacing in pixels from the previous two-finger frame, used to turn spacing changes
    /// into scale changes.
    /// </summary>
    private float lastDistance;
    /// <summary>
    /// Angle in radians between the two fingers on the previous frame, used to turn angle changes
    /// into rotation.
    /// </summary>
    private float preRadian;
    /// <summary>
    /// True from the first two-finger frame until release, so one-finger dragging stays off for the
    /// rest of that gesture.
    /// </summary>
    private bool isTwoFinger;
    /// <summary>
    /// Wipes the signature: draw goes false so Update stops painting until pencolor sets it again,
    /// and the pen and its pointer are hidden.
    /// </summary>
    public void clear()
    {
        draw = false;
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        paintCanvas.ResetCanvas();
        pen.SetActive(false);
        Airpen.gameObject.SetActive(false);
    }
    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so this hides every text piece currently
    /// shown; hidden ones stay in the scene.
    /// </summary>
    public void resetwords()
    {
        resetwordsS = GameObject.FindGameObjectsWithTag("words");
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        for (int i = 0; i < resetwordsS.Length; i++)
        {
            resetwordsS[i].SetActive(false);
        }
    }
    /// <summary>
    /// Removes the pattern by clearing the sprite on the dw renderer; ok3 stays on.
    /// </summary>
    public void resetdw()
    {
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        dw.GetComponent<SpriteRenderer>().sprite = null;
    }
    /// <summary>
    /// Clears the sprite of the most recently spawned sticker (the stick field), then hides every
    /// active object tagged "sticks".
    /// </summary>
    public void resetstick()
    {
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        stick.GetComponent<SpriteRenderer>().sprite = null;
        resetstickS = GameObject.FindGameObjectsWithTag("sticks");
        for (int i = 0; i < resetstickS.Length; i++)
        {
            resetstickS[i].SetActive(false);
        }
    }
    public void resetframe()
    {
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        frame.GetComponent<SpriteRenderer>().sprite = null;
    }

    /// <summary>
    /// draw starts false, so nothing is painted until a pen colour is picked in pencolor.
    /// </summary>
    void Start()
    {
        UnityEngine.Input.multiTouchEnabled = true;//开启多点触控
        paintCanvas.Init();
        draw = false;
    }
    void Update()
    {
        // bannerOK needs all six tool markers on and the bag step not yet started; once bagready
        // activates bags this test fails and bannerOK stays hidden.
        if (ok1.gameObject.activeSelf && ok2.gameObject.activeSelf && ok3.gameObject.gameObject.activeSelf && ok4.gameObject.activeSelf && ok5.gameObject.activeSelf && ok6.gameObject.activeSelf && !bags.gameObject.activeSelf)
        {
            bannerOK.gameObject.SetActive(true);
        }
        // Paints only while the button is held, painting is enabled (ShowUI2 tool 6), the pendrag
        // image is not catching raycasts, and a pen colour has been chosen.
        if (Input.GetMouseButton(0) && paintCanvas.enabled && !pendrag.GetComponent<Image>().raycastTarget && draw)
        {
            paintCanvas.Drawing(Input.mousePosition, null);
            // The pointer image is hidden each frame and re-shown only when its local position
            // lies inside x -262.2..172.8 and y -150..115, so it appears only over that region.
            penImage.gameObject.SetActive(false); //pen point image
            // Screen-to-world conversion keeps the pointer's own z so it stays on its layer.
            Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            v.z = penImage.transform.position.z;
            penImage.transform.position = v;
            if(penImage.transform.localPosition.x < 172.8f)
            {
                if(penImage.transform.localPosition.x> -262.2f)
                {
                    if(penImage.transform.localPosition.y< 115f)
                    {
                        if (penImage.transform.localPosition.y > -150f)
                        {
                            penImage.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            paintCanvas.EndDraw();
            if(penImage.transform.localPosition.x > 172.8f || penImage.transform.localPosition.x < -262.2f || penImage.transform.localPosition.y > 115f || penImage.transform.localPosition.y < -150f )
            {
                penImage.gameObject.SetActive(false);
            }
        }

        // Unity treats any object reference as false once destroyed or unset, so this runs only
        // while a selection exists.
        if (m_SelectedSticker)
        {
            
            //触控数为2时代表有二根手指同时触碰到屏幕  
            if (Input.touchCount < 2)
            {
                //确保放大时拖动会产生抖动问题
                if (!isTwoFinger)
                {
                    // One-finger path: the object follows the pointer in world space, keeping its
                    // original z.
                    Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    v.z = m_SelectedSticker.transform.position.z;
                    m_SelectedSticker.transform.position = v;
                }
            }
            else
            {
                //获取两根手指的信息  
                Touch touch1 = Input.touches[0];
                Touch touch2 = Input.touches[1];
                //X轴差值  
                float deltaX = (touch1.position.x - touch2.position.x);
                //Y轴差值  
                float deltaY = (touch1.position.y - touch2.position.y);
                //求出两指之间的距离  
                float distance = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);
                //判断是否已经是双指触碰屏幕  
                if (!isTwoFinger)
                {
                    // On the first two-finger frame the previous spacing and angle are seeded with
                    // the current ones, so scale and rotation start without a jump.
                    lastDistance = distance;
                }

                //双指间距离的差值*0.05来判断缩放量  

                float scaleValue = (distance - lastDistance) * 0.05f;
                
                //缩放值 = 上一次ui大小 + 缩放值  
                m_SelectedSticker.transform.localScale = m_SelectedSticker.transform.localScale + new Vector3(scaleValue, scaleValue, 0);
                //如果ui大小 小于1f,大小设置为1f  
                Vector3 scale = m_SelectedSticker.transform.localScale;
                // Only x is tested, and both clamps reset x and y together, so the scale stays
                // uniform within 1 to 8.
                if (scale.x<1f)
                {
                    m_SelectedSticker.transform.localScale = new Vector3(1f, 1f, 1);
                }
                //如果ui大小 大于8f,大小设置为8f  
                else if (scale.x > 8f)
                {
                    m_SelectedSticker.transform.localScale = new Vector3(8f, 8f, 1);
                }

                //记录距离  
                lastDistance = distance;
                //计算旋转  
                float radian = Mathf.Atan2(touch1.position.y - touch2.position.y, touch1.position.x - touch2.position.x);
                if (!isTwoFinger)
                {
                    preRadian = radian;
                }
                //旋转  
                m_SelectedSticker.transform.Rotate(0, 0, (180.0f / (float)Math.PI) * (radian - preRadian));
                //记录弧度  
                preRadian = radian;
                isTwoFinger = true;
            }
        }
        //如果平台是IOS或者Android  
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //触控数为0时代表松开了  
            if (Input.touchCount == 0)
            {
                isTwoFinger = false;
                if (m_SelectedSticker)
                {
                    m_SelectedSticker = null;
                }
            }
        }

        


        // Turns the pen Image back on whenever it is disabled but already holds a sprite.
        if (!pen.transform.GetComponent<Image>().enabled && pen.transform.GetComponent<Image>().sprite != null)
        {
            pen.transform.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// a picks the tool ("1" colour to "6" pen) whose list is moved into the twoC panel; the panel
    /// then slides in while first slides out.
    /// </summary>
    public void ShowUI2(string a)
    {
        bagset = false;
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0f);
        if (a == "1")
        {
            // Tools 1 and 6 use a 1040-high panel placed at -520; CloseUI2 restores 1125 and
            // -562.6.
            twoC.anchoredPosition = new Vector2(0, -520);
            twoC.sizeDelta = new Vector2(0, 1040);
            yanse.localPosition = new Vector3(-306, -183, 0);
            yanse.SetParent(twoC);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/颜色", 1f, 0f);
        }
        if (a == "2")
        {
            frameL.localPosition = new Vector3(-306, -227, 0);
            frameL.SetParent(twoC);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/边框", 1f, 0f);
        }
        if (a == "3")
        {
            dwL.localPosition = new Vector3(-306, -227, 0);
            dwL.SetParent(twoC);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/底纹", 1f, 0f);
            
        }
        if (a == "4")
        {
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/贴纸", 1f, 0f);
            // Re-enables colliders on every active sticker so they can be picked again; CloseUI2
            // turns them off.
            resetstickS = GameObject.FindGameObjectsWithTag("sticks");
            for (int i = 0; i < resetstickS.Length; i++)
            {
                resetstickS[i].transform.GetComponent<BoxCollider2D>().enabled=true;
            }
            stickL.localPosition = new Vector3(-306, -227, 0);
            stickL.SetParent(twoC);
            stick.GetComponent<BoxCollider2D>().enabled = true;
        }
        if (a == "5")
        {
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/文字", 1f, 0f);
            resetwordsS = GameObject.FindGameObjectsWithTag("words");
            for (int i = 0; i < resetwordsS.Length; i++)
            {
                resetwordsS[i].transform.GetComponent<BoxCollider2D>().enabled = true;
            }
            wordsL.localPosition = new Vector3(-306, -227, 0);
            wordsL.SetParent(twoC);
            words.GetComponent<BoxCollider2D>().enabled = true;
        }
        if (a == "6")
        {
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/签名", 1f, 0f);
            twoC.anchoredPosition = new Vector2(0, -520);
            twoC.sizeDelta = new Vector2(0, 1040);
            penL.localPosition = new Vector3(-306, -183, 0);
            penL.SetParent(twoC);
            // Painting is only possible while the pen tool is open; CloseUI2 disables the canvas
            // again.
            paintCanvas.enabled = true;
        }
        first.DOLocalMoveX(-264f, 0.3f);

        two.DOLocalMoveX(62f, 0.2f);
    }

    /// <summary>
    /// Reverses ShowUI2 for all tools at once, since it does not know which tool is open.
    /// </summary>
    public void CloseUI2()
    {
        Airpen.gameObject.SetActive(false);
        resetstickS = GameObject.FindGameObjectsWithTag("sticks");
        for (int i = 0; i < resetstickS.Length; i++)
        {
            resetstickS[i].transform.GetComponent<BoxCollider2D>().enabled = false;
        }
        resetwordsS = GameObject.FindGameObjectsWithTag("words");
        for (int i = 0; i < resetwordsS.Length; i++)
        {
            resetwordsS[i].transform.GetComponent<BoxCollider2D>().enabled = false;
        }
        bagset = true;
        twoC.anchoredPosition = new Vector2(0, -562.6f);
        twoC.sizeDelta = new Vector2(0, 1125);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0f);
        if (pen.activeSelf)
        {
            pen.SetActive(false);
        }
        paintCanvas.enabled = false;
        first.DOLocalMoveX(-27f, 0.3f);
        // Each tool list is moved back under the first child of this object only after the panel
        // has slid away, at fixed x positions, then twoC is moved down almost at once.
        two.DOLocalMoveX(-316f, 0.01f).OnComplete(delegate
        {
            yanse.SetParent(transform.GetChild(0));
            yanse.localPosition = new Vector3(-831, -313, 0);
            frameL.SetParent(transform.GetChild(0));
            frameL.localPosition = new Vector3(-1026, -313, 0);
            dwL.SetParent(transform.GetChild(0));
            dwL.localPosition = new Vector3(-1188, -313, 0);
            stickL.SetParent(transform.GetChild(0));
            stickL.localPosition = new Vector3(-1344, -313, 0);
            stick.GetComponent<BoxCollider2D>().enabled = false;
            wordsL.SetParent(transform.GetChild(0));
            wordsL.localPosition = new Vector3(-1524, -313, 0);
            words.GetComponent<BoxCollider2D>().enabled = false;
            penL.SetParent(transform.GetChild(0));
            penL.localPosition = new Vector3(-1707, -313, 0);
            twoC.DOLocalMoveY(-720.591f, 0.001f);
        });
    }

    /// <summary>
    /// Each call spawns a new sticker under the banner and points the stick field at it; earlier
    /// stickers remain and are found again by their "sticks" tag.
    /// </summary>
    public void Changestick(string url)
    {
        if (!ok4.gameObject.activeSelf)
        {
            ok4.gameObject.SetActive(true);
        }
        if (!zoom1)
        {
            // zoom1 turns true only at the end of Zoom, about four seconds later, so a second
            // sticker added before then starts another run.
            StartCoroutine(Zoom());
        }
        dier.Play();
        stick = GameObject.Instantiate(Resources.Load<GameObject>("stickers_1"));
        stick.transform.SetParent(banner.transform);
        stick.transform.localPosition = new Vector3(0.8f,-0.05f,0);
        stick.tag = "sticks";
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        stick.transform.localScale = new Vector3(1,1,1);
        stick.transform.rotation= Quaternion.Euler(0, 0, 0);
        // The sticker's image is loaded from StreamingAssets by a coroutine, so it may appear a
        // few frames after the object is activated.
        StartCoroutine(SpriteLoader.LoadTexture(SpriteLoader.ResourceType.StreamingAssets, url, stick, null));
        stick.SetActive(true);
       
    }

    /// <summary>
    /// Same flow as Changestick for text pieces: a new "words_1" instance is placed above the
    /// banner centre, tagged "words" and given the image at url.
    /// </summary>
    public void Changewords(string url)
    {
        if (!ok5.gameObject.activeSelf)
        {
            ok5.gameObject.SetActive(true);
        }
        dier.Play();
        if (!zoom2)
        {
            StartCoroutine(Zoom1());
        }
        words = GameObject.Instantiate(Resources.Load<GameObject>("words_1"));
        words.transform.SetParent(banner.transform);
        words.tag = "words";
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        words.transform.localScale = new Vector3(1, 1, 1);
        words.transform.localPosition = new Vector3(0.0f, 0.34f, 0);
        words.transform.rotation = Quaternion.Euler(0, 0, 0);
        StartCoroutine(SpriteLoader.LoadTexture(SpriteLoader.ResourceType.StreamingAssets, url, words, null));
        words.SetActive(true);
    }
    /// <summary>
    /// Shows the zoom hint for two seconds, sets animIndex to -1 and plays its DOTween animation
    /// for two more, then hides and resets both before marking the hint as shown.
    /// </summary>
    IEnumerator Zoom()
    {
        
        zoom.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        zoom.animIndex = -1;
        zoom.transform.GetComponent<DOTweenAnimation>().DOPlay();
        yield return new WaitForSeconds(2f);
        zoom.gameObject.SetActive(false);
        zoom.animIndex = 0;
        zoom.transform.GetComponent<DOTweenAnimation>().DOPause();
        zoom1 = true;

    }
    IEnumerator Zoom1()
    {

        zoom.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        zoom.animIndex = -1;
        zoom.transform.GetComponent<DOTweenAnimation>().DOPlay();
        yield return new WaitForSeconds(2f);
        zoom.gameObject.SetActive(false);
        zoom.animIndex = 0;
        zoom.transform.GetComponent<DOTweenAnimation>().DOPause();
        zoom2 = true;

    }

    /// <summary>
    /// Loads the chosen pattern into the single dw object, replacing any earlier one, and marks
    /// ok3.
    /// </summary>
    public void Changedw(string url)
    {
        if (!ok3.gameObject.activeSelf)
        {
            ok3.gameObject.SetActive(true);
        }
        dier.Play();
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        StartCoroutine(SpriteLoader.LoadTexture(SpriteLoader.ResourceType.StreamingAssets, url, dw, null));
    }
    public void PenColorfalse()
    {
        TipPenC.gameObject.SetActive(false);
    }
    /// <summary>
    /// url names the marker image; it both sets the stroke colour and is loaded into the pen Image,
    /// and marks ok6 even before anything is drawn.
    /// </summary>
    public void pencolor(string url)
    {
        if (tipPC)
        {
            TipPenC.gameObject.SetActive(true);
            tipPC = false;
        }
        draw = true;
        ok6.gameObject.SetActive(true);
        Airpen.gameObject.SetActive(true);
        // Choosing a colour always leaves eraser mode.
        paintCanvas.isErase = false;
    
        // Each marker url maps to a fixed RGB colour written as 0 to 255 over 255; an unmatched
        // url keeps the previous colour.
        if (url == "moudle3/pen/marker_1.png")
        {
            paintCanvas.penColor = new Color(255f / 255f, 70f / 255f, 54 / 255f);
        }
        if (url == "moudle3/pen/marker_2.png")
        {
            paintCanvas.penColor = new Color(252f / 255f, 54 / 255f, 109f / 255f);
        }
        if (url == "moudle3/pen/marker_3.png")
        {
            paintCanvas.penColor = new Color(253f / 255f, 47 / 255f, 171f / 255f);
        }
        if (url == "moudle3/pen/marker_4.png")
        {
            paintCanvas.penColor = new Color(196f / 255f, 42 / 255f, 249f / 255f);
        }
        if (url == "moudle3/pen/marker_5.png")
        {
            paintCanvas.penColor = new Color(49 / 255f, 86f / 255f, 250f / 255f);
        }
        if (url == "moudle3/pen/marker_6.png")
        {
            paintCanvas.penColor = new Color(38 / 255f, 206f / 255f, 245f / 255f);
        }
        if (url == "moudle3/pen/marker_7.png")
        {
            paintCanvas.penColor = new Color(43 / 255f, 248 / 255f, 195 / 255f);
        }
        if (url == "moudle3/pen/marker_8.png")
        {
            paintCanvas.penColor = new Color(115 / 255f, 253 / 255f, 50 / 255f);
        }
        if (url == "moudle3/pen/marker_9.png")
        {
            paintCanvas.penColor = new Color(245 / 255f, 236 / 255f, 37 / 255f);
        }
        if (url == "moudle3/pen/marker_10.png")
        {
            paintCanvas.penColor = new Color(248 / 255f, 145 / 255f, 42 / 255f);
        }
        if (url == "moudle3/pen/marker_11.png")
        {
            paintCanvas.penColor = new Color(79 / 255f, 79 / 255f, 79 / 255f);
        }
        
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        pen.SetActive(true);
        StartCoroutine(SpriteLoader.LoadTexture(SpriteLoader.ResourceType.StreamingAssets, url, pen.transform.GetComponent<Image>(), null));
        penImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Loads the chosen frame into the single frame object and marks ok2.
    /// </summary>
    public void Changeframe(string url)
    {
        if (!ok2.gameObject.activeSelf)
        {
            ok2.gameObject.SetActive(true);
        }
        dier.Play();
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);

        StartCoroutine(SpriteLoader.LoadTexture(SpriteLoader.ResourceType.StreamingAssets, url, frame, null));
    }

    /// <summary>
    /// trun selects one of twelve banner tints, "0" being plain white, which leaves the sprite's
    /// own colours; any other string keeps the current tint.
    /// </summary>
    public void ChangeColour(string trun)
    {
        if (!ok1.gameObject.activeSelf)
        {
            ok1.gameObject.SetActive(true);
        }
        dier.Play();
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);

        if (trun == "0")
        {
            banner.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
        }
        if (trun == "1")
        {
            banner.color = new Color(213f / 255f, 32f / 255f, 46 / 255f);
        }
        if (trun == "2")
        {
            banner.color = new Color(100f / 255f, 43f / 255f, 149f / 255f);
        }
        if (trun == "3")
        {
            banner.color = new Color(126f / 255f, 0f, 67 / 255f);
        }
        if (trun == "4")
        {
            banner.color = new Color(125f / 255f, 125f / 255f, 125f / 255f);
        }
        if (trun == "5")
        {
            banner.color = new Color(146f / 255f, 7f / 255f, 131 / 255f);
        }
        if (trun == "6")
        {
            banner.color = new Color(0f / 255f, 158f / 255f, 150 / 255f);
        }
        if (trun == "7")
        {
            banner.color = new Color(243f / 255f, 152f / 255f, 0f / 255f);
        }
        if (trun == "8")
        {
            banner.color = new Color(50 / 255f, 177f / 255f, 108f / 255f);
        }
        if (trun == "9")
        {
            banner.color = new Color(49f / 255f, 49f / 255f, 49 / 255f);
        }
        if (trun == "10")
        {
            banner.color = new Color(255f / 255f, 253f / 255f, 92f / 255f);
        }
        if (trun == "11")
        {
            banner.color = new Color(234f / 255f, 104f / 255f, 162 / 255f);
        }
    }

    /// <summary>
    /// Starts the bag step: the tool panel is closed, and the banner and first panel are hidden
    /// while the bag and its panel are shown.
    /// </summary>
    public void bagready()
    {
        CloseUI2();
        AudioManager.Instance.PlaySoundEffect("Tools/lv.3/拼图小游戏", 1f, 0f);
        bannerOK.gameObject.SetActive(false);
        first.gameObject.SetActive(false);
        firstbag.gameObject.SetActive(true);
        banner.transform.gameObject.SetActive(false);
        bags.gameObject.SetActive(true);
    }
   
    /// <summary>
    /// Each press on bag_5 steps the bag sprite down by one by name: bag_5 to bag_4 to bag_3 to
    /// bag_2 to bag_1, then a press on bag_1 shows overgame and disables the collider.
    /// </summary>
    private void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        if (evt.pressObject.name == "bag_5")
        {
            bags.GetChild(0).gameObject.SetActive(false);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.3/拉链1", 1f, 0f);
            if (bags.GetComponent<SpriteRenderer>().sprite.name == "bag_1")
            {
                overgame.gameObject.SetActive(true);
                handtip.gameObject.SetActive(false);
                evt.pressObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            // The checks run from bag_1 upward, so after one change the later checks no longer
            // match; a sprite named "bag_3" becomes bag_2 and the press ends there.
            if (bags.GetComponent<SpriteRenderer>().sprite.name == "bag_2")
            {
                bags.GetComponent<SpriteRenderer>().sprite = bag_1;
            }
            if (bags.GetComponent<SpriteRenderer>().sprite.name == "bag_3")
            {
                bags.GetComponent<SpriteRenderer>().sprite = bag_2;
            }
            if (bags.GetComponent<SpriteRenderer>().sprite.name == "bag_4")
            {
                bags.GetComponent<SpriteRenderer>().sprite = bag_3;
            }
            if (bags.GetComponent<SpriteRenderer>().sprite.name == "bag_5")
            {
                bags.GetComponent<SpriteRenderer>().sprite = bag_4;
            }
        }
    }

    /// <summary>
    /// Plays the finishing effects and disables the button on overgame's first child so a second
    /// press cannot start Over again.
    /// </summary>
    public void GameoverL3()
    {
        AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);
        overgameP2.Play();
        overgameP.Play();
        overgame.GetChild(0).GetComponent<Button>().enabled = false;
        StartCoroutine(Over());
    }

    IEnumerator Over()
    {
        // Saves level 4 as unlocked and adds one to the shared rateus counter, writing the new
        // value.
        PlayerPrefs.SetInt("lv4", 1);
        PlayerPrefs.SetInt("rateus", UnlockManager.sixrateus += 1);
        PlayerPrefs.Save();
        AudioManager.Instance.PlaySoundEffect("Tools/lv.3/所有操作完成", 1f, 0f);
        yield return new WaitForSeconds(2.5f);
        // After 2.5 seconds the banner is moved to x = 10 and shown again while the Loading
        // prefab, given "Map", takes over.
        banner.transform.position = new Vector3(10, banner.transform.position.y, 0);
        banner.transform.gameObject.SetActive(true);
        Loading loading = GameObject.Instantiate(UnityEngine.Resources.Load<Loading>("Loading"));
        loading.nextScene = "Map";
    }

    /// <summary>
    /// Selects the pressed object only when nothing is selected, and never the bag or the banner
    /// object named "baner".
    /// </summary>
    private void OnDown(SpriteLayerInputManager.TouchEvent evt)
    {
        if (m_SelectedSticker == null && m_SelectedSticker != evt.pressObject && evt.pressObject.name != "bag_5" && evt.pressObject.name != "baner")
        {
            m_SelectedSticker = evt.pressObject;
        }
        if (m_words == null && m_words != evt.pressObject && evt.pressObject.name != "bag_5" && evt.pressObject.name != "baner")
        {
            m_words = evt.pressObject;
        }
    }

    private void OnUp(SpriteLayerInputManager.TouchEvent evt)
    {
        if (m_SelectedSticker && m_SelectedSticker == evt.pressObject && evt.pressObject.name != "bag_5")
        {
            Transform st = m_SelectedSticker.transform;
            // Hides the object if its local x is outside -6..6, or y is below -3, or y is above
            // 3.5 while the current sticker's collider is enabled.
            if (st.localPosition.x < -6f || st.localPosition.x > 6f || st.localPosition.y < -3f || st.localPosition.y > 3.5f && stick.GetComponent<BoxCollider2D>().enabled)
            {
                evt.pressObject.gameObject.SetActive(false);
            }
            // Reset here so the next single-finger drag follows the pointer even on platforms
            // where Update does not clear it.
            isTwoFinger = false;//设置为单指拖拽  
            m_SelectedSticker = null;
        }
        if (m_words && m_words == evt.pressObject && evt.pressObject.name != "bag_5")
        {
            Transform st = m_words.transform;
            // Same release test as for stickers, using the current text piece's collider.
            if (st.localPosition.x < -6f || st.localPosition.x > 6f || st.localPosition.y < -3f || st.localPosition.y > 3.5f && words.GetComponent<BoxCollider2D>().enabled)
            {
                evt.pressObject.gameObject.SetActive(false);
            }
            isTwoFinger = false;//设置为单指拖拽  
            m_words = null;
        }
    }
}
