/*
 * Runs a cheering-tools level: picking a tool in the first bar slides a second bar in, moves that
 * tool's icon into it, shows a matching hand and loads variant "1" of the dancer's prop. The
 * variant methods build a StreamingAssets PNG path and either replace SpriteRenderer sprites
 * through LoadTextureAndReplace or swap an Armature sprite mesh through ResManager. CloseUI2 reads
 * which icon sits in SecondUIL, plays that tool's animation and sound, marks it done, locks its
 * drag and sends every icon back to the first bar. The foam-finger step starts the timed comic in
 * LoadComic2. Back then saves progress and loads the Map scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Bone2D;
using DG.Tweening;
using UnityEngine.UI;

public class DanceController : MonoBehaviour
{
    /// <summary>
    /// ShowUI2 gives the picked tool's button ring2, and CloseUI2 sets every entry of tools back to
    /// ring1.
    /// </summary>
    public Sprite ring1, ring2; //UIsprite

    //喊叫工具UI ui移动脚本
    public RectTransform pomsL, loud_speakerL, confettiL, flagL, foam_fingersL;

    /// <summary>
    /// ShowUI2 slides this bar to x -608 and CloseUI2 slides it back to x -157, each over 0.5 s.
    /// </summary>
    public RectTransform FirstUIBar; //所有工具ui
    /// <summary>
    /// ShowUI2 brings this bar in to x -337 and CloseUI2 moves it out to x -563.
    /// </summary>
    public RectTransform SecondUIBar; //所有工具ui

    /// <summary>
    /// ShowUI2 parents the picked icon under SecondUIL, and CloseUI2 reads its child 0 to decide
    /// which tool was used, so it needs at least one child then.
    /// </summary>
    public RectTransform SecondUIL, SecondUIC; //喊叫工具UI

    public RectTransform mask;

    public RectTransform Home, Cuest; //返回地图特效升级

    public ExtendButton[] tools; //工具特效

    /// <summary>
    /// Supplies the prop renderers and transforms that the Dance methods replace, and its transform
    /// name is written onto every sprite LoadTextureAndReplace creates.
    /// </summary>
    public BodyPart DancePart; //跳舞部K 位

    public ParticleSystem bannerP, UI2P, overP, overP2;

    public Armature Kylie, finishParticle; //kylie动画 闪光
    public Transform Tocomic1,Tocomic2,Tocomic3,Tocomic4, commic,maskcomic;
    public Transform dialogover, viewKylie, over, dialogAlex, dialogKylie; //end动画脚本

    public Transform lock1, lock2, lock3, lock4, lock5, lock6, confeti, louder, fingerX, flagX, cheerpoms, mapbutton, photobutton; //解开小手手 通用
    /// <summary>
    /// Enabling or disabling these drags gates the steps: banner enables pom, CloseUI2 disables the
    /// tool just used and enables photo after the foam-finger step.
    /// </summary>
    public UGUIDrag pom, loud, confet, flag, finger, photo, bannerD; // 通用
    public SpriteRenderer handL1, handL2, handL3, handL4, handL5, handL6, handL7, handR1, handR2, handR3, handR4, handR5, handR6, handR7, forearmr;  //手

    public Transform legl, legr, footl, footr, jhip, jpd, text1, text2, textP1, textP2, ok1,canvasdown, ok2, ok3, ok4, ok5, ok6, topover, photoAir; //aler正文字 手脚 跳舞恢复脚本
    public Image bottomphoto, photoback; //照片斜面
    public Image tip;

    //加油小手手
    public UGUIDrag tool2, tool3, tool4, tool5, tool6;
    public SpriteRenderer Alxehand2;
    public Transform tip0;


    void Start()
    {

    }

    /// <summary>
    /// //摇头拉拉
    /// </summary>
    /// <param name="i"></param>
    public void DancePoms(string i)
    {
        // For example i = "2" gives "module6/cheerleadingpoms/cheerleadingpoms_2.png", later
        // prefixed with ResManager.streamingAssetPath.
        string path = "module6/cheerleadingpoms/cheerleadingpoms_" + i + ".png";

        // One coroutine per hand, each downloading and building its own texture and sprite.
        StartCoroutine(LoadTextureAndReplace(path, DancePart.pomsL));

        StartCoroutine(LoadTextureAndReplace(path, DancePart.pomsR));

        AudioManager.Instance.PlaySoundEffect("UI/blink");

        UI2P.Play();
        // Restarts the dancer's Armature at animation index 0.
        DancePart.GetComponent<Armature>().animIndex = 0;//动画
    }

    /// <summary>
    /// //手指换
    /// </summary>
    /// <param name="i"></param>
    public void DanceFinger(string i)
    {
        AudioManager.Instance.PlaySoundEffect("UI/blink");

        UI2P.Play();

        string path = "module6/foam_fingers/foam_finger_" + i + ".png";

        StartCoroutine(LoadTextureAndReplace(path, DancePart.fingerL));

        StartCoroutine(LoadTextureAndReplace(path, DancePart.fingerR));
    }

    /// <summary>
    /// Unlike the poms and fingers, the prop is swapped by calling ChangeSpriteMesh on the parent
    /// Armature with the loaded texture and the "ChangeSet" material from Resources.
    /// </summary>
    public void DanceLouder(string i)
    {
        string path = "module6/loud_speaker/loud_speaker_" + i + ".png";

        AudioManager.Instance.PlaySoundEffect("UI/blink");

        UI2P.Play();

        // The target is captured before the load, and is only activated once the load callback
        // runs.
        var getsp = DancePart.louder;
        ResManager.Instance.LoadAsset(new ResManager.Asset(path, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets), t =>
        {
            getsp.gameObject.SetActive(true);

            //材质
            Material Mat = Resources.Load<Material>("ChangeSet");

            //动画控制器
            Armature ar = getsp.GetComponentInParent<Armature>();


            // With no Armature in the parents the prop is shown but its mesh keeps the old
            // texture.
            if (ar)
            {
                ar.ChangeSpriteMesh(getsp.name, t.texture, Mat, true);
            }

        });
    }

    /// <summary>
    /// Same load-and-swap pattern as DanceLouder, aimed at DancePart.confetti.
    /// </summary>
    public void Danceconfeitti(string i)
    {
        string path = "module6/confetti/confetti_" + i + ".png";

        var getsp = DancePart.confetti;
        ResManager.Instance.LoadAsset(new ResManager.Asset(path, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets), t =>
        {
            getsp.gameObject.SetActive(true);
            //材质
            Material Mat = Resources.Load<Material>("ChangeSet");

            //动画控制器
            Armature ar = getsp.GetComponentInParent<Armature>();
            if (ar)
            {
                ar.ChangeSpriteMesh(getsp.name, t.texture, Mat, true);
            }
        });
        AudioManager.Instance.PlaySoundEffect("UI/blink");

        UI2P.Play();
    }

    /// <summary>
    /// Called by name through Invoke in CloseUI2, so renaming it breaks that call. CloseUI2 first
    /// sets finishParticle to -1 and hides it, and this turns it back on at index 1 to replay the
    /// flash.
    /// </summary>
    public void finsh()
    {
        finishParticle.gameObject.SetActive(true);
        finishParticle.animIndex = 1;

        AudioManager.Instance.PlaySoundEffect("UI/blink");
    }

    /// <summary>
    /// Same load-and-swap pattern as DanceLouder, aimed at DancePart.flag.
    /// </summary>
    public void Danceconflag(string i)
    {
        string path = "module6/flag/flag_" + i + ".png";
        var getsp = DancePart.flag;
        ResManager.Instance.LoadAsset(new ResManager.Asset(path, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets), t =>
        {
            getsp.gameObject.SetActive(true);
            //材质
            Material Mat = Resources.Load<Material>("ChangeSet");

            //动画控制器
            Armature ar = getsp.GetComponentInParent<Armature>();
            if (ar)
            {
                ar.ChangeSpriteMesh(getsp.name, t.texture, Mat, true);
            }
        });
        AudioManager.Instance.PlaySoundEffect("UI/blink");

        UI2P.Play();
    }

    void Update()
    {
    }

    /// <summary>
    /// Moves the tagged banner to x 10, while banner() places it at x 1.63. If no object carries
    /// the tag, nothing happens.
    /// </summary>
    public void SoftSet()
    {
        //banner
        if (GameObject.FindGameObjectWithTag("banner") != null)
        {
            GameObject banner = GameObject.FindGameObjectWithTag("banner");
            banner.transform.position = new Vector3(10, -1.65f, 0);
        }
    }

    /// <summary>
    /// FindGameObjectWithTag returns null when no object is tagged "Canvas", and the GetComponent
    /// call then throws.
    /// </summary>
    private void OnCameraStart()
    {
        var canvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
        canvas.planeDistance = 100;


        mapbutton.gameObject.SetActive(false);

        photobutton.gameObject.SetActive(false);
        canvasdown.gameObject.SetActive(false);

        bottomphoto.enabled = false;
        photoback.enabled = false;
        tip.enabled = false;

        topover.gameObject.SetActive(false);

    }

    /// <summary>
    /// Restores what OnCameraStart hid, except tip, which stays off. topover returns only if
    /// photoAir is itself active.
    /// </summary>
    private void OnCameraOver()
    {
        var canvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
        canvas.planeDistance = 100;

        mapbutton.gameObject.SetActive(true);
        photobutton.gameObject.SetActive(true);
        canvasdown.gameObject.SetActive(true);

        bottomphoto.enabled = true;
        photoback.enabled = true;

        forearmr.sortingOrder = -5;

        if (photoAir.gameObject.activeSelf)
        {
            topover.gameObject.SetActive(true);
        }

    }
    //横幅

    public void banner()
    {
        // ok1 marks the banner step as done.
        ok1.gameObject.SetActive(true);//完成好
        tip0.gameObject.SetActive(false);//完成好

        // Sends the banner drag back to its start position.
        bannerD.BackPosition();//可拖拽位置返回

        //为保证横幅所放区域随时可点击 临时设置
        bannerD.transform.GetComponent<ExtendButton>().raycastTarget = false;//临时设置 banner 

        // Turns the first lock image opaque white and enables the poms drag, so the poms step
        // follows the banner.
        lock1.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        pom.enabled = true;

        bannerP.Play();

        Kylie.animIndex = 35;

        AudioManager.Instance.PlaySoundEffect("Tools/lv.6/放置横幅");
        AudioManager.Instance.PlaySoundEffect("UI/blink");

        // Shrinks the scene banner to scale 0.38 over 0.5 s and puts it at order -9, behind its
        // words, sticks and children at -6.
        if (GameObject.FindGameObjectWithTag("banner") != null)
        {
            GameObject banner = GameObject.FindGameObjectWithTag("banner");
            GameObject[] words = GameObject.FindGameObjectsWithTag("words");
            GameObject[] sticks = GameObject.FindGameObjectsWithTag("sticks");
            banner.transform.position = new Vector3(1.63f, -1.65f, 0);
            DG.Tweening.ShortcutExtensions.DOScale(banner.transform, 0.38f, 0.5f);
            banner.GetComponent<SpriteRenderer>().sortingOrder = -9;
            for (int i = 0; i < words.Length; i++)
            {
                words[i].transform.GetComponent<SpriteRenderer>().sortingOrder = -6;
            }
            for (int i = 0; i < sticks.Length; i++)
            {
                sticks[i].transform.GetComponent<SpriteRenderer>().sortingOrder = -6;
            }
            // Needs at least seven children: 0 to 4 carry SpriteRenderers, 6 a
            // RenderTexturePainter, and 5 is left alone. With fewer, GetChild throws.
            for (int i = 0; i < 5; i++)
            {
                banner.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = -6;
            }
            banner.transform.GetChild(6).GetComponent<RenderTexturePainter>().sortingOrder = -6;
        }
    }

    /// <summary>
    /// The tool's GameObject name picks the branch. Each branch parents that tool's icon under
    /// SecondUIL at (1, -16), swaps the hand, shows the held prop and loads variant "1". A name
    /// matching no branch only changes the ring and the bars.
    /// </summary>
    public void ShowUI2(CollisionTriggerTool tool)
    {
        UI2P.Play();

        AudioManager.Instance.PlaySoundEffect("UI/congratulations");

        tool.transform.GetComponent<ExtendButton>().sprite = ring2;
        SecondUIBar.DOLocalMoveX(-337, 0.5f);
        FirstUIBar.DOLocalMoveX(-608, 0.5f);

        if (tool.transform.name == "cheerflower")
        {

            pomsL.transform.SetParent(SecondUIL);

            pomsL.DOLocalMove(new Vector3(1, -16, 0), 0.1f);

            handL1.transform.gameObject.SetActive(true);      //大拇指出现
            cheerpoms.gameObject.SetActive(true);

            DancePoms("1");


        }
        if (tool.transform.name == "loud_speaker")
        {
            loud_speakerL.transform.SetParent(SecondUIL);

            loud_speakerL.DOLocalMove(new Vector3(1, -16, 0), 0.1f);

            // The poms keep handL1, the loud speaker uses handL3, and confetti, flag and foam
            // finger use handL2.
            handL1.transform.gameObject.SetActive(false);
            handL3.transform.gameObject.SetActive(true);

            louder.gameObject.SetActive(true);

            DanceLouder("1");
        }
        if (tool.transform.name == "confetti")
        {
            confettiL.transform.SetParent(SecondUIL);

            confettiL.DOLocalMove(new Vector3(1, -16, 0), 0.1f);

            handL1.transform.gameObject.SetActive(false);
            handL2.transform.gameObject.SetActive(true);

            confeti.gameObject.SetActive(true);
            Danceconfeitti("1");
        }

        if (tool.transform.name == "flag")
        {
            flagL.transform.SetParent(SecondUIL);

            flagL.DOLocalMove(new Vector3(1, -16, 0), 0.1f);

            handL1.transform.gameObject.SetActive(false);
            handL2.transform.gameObject.SetActive(true);

            flagX.gameObject.SetActive(true);
            Danceconflag("1");
        }

        if (tool.transform.name == "foam_finger")
        {
            foam_fingersL.transform.SetParent(SecondUIL);

            foam_fingersL.DOLocalMove(new Vector3(1, -16, 0), 0.1f);

            handL1.transform.gameObject.SetActive(false);
            handL2.transform.gameObject.SetActive(true);

            fingerX.gameObject.SetActive(true);
            DanceFinger("1");
        }
    }


    /// <summary>
    /// Compares the name of the icon in SecondUIL against "poms", "loud_speaker", "confetti",
    /// "flag" and "foam_fingers". These are icon names, not the tool names that ShowUI2 checks.
    /// </summary>
    public void CloseUI2()
    {

        foreach (var t in tools)
        {
            t.sprite = ring1;
        }

        // The poms step also sets the legs, feet, hip and jpd to a fixed pose.
        if (SecondUIL.GetChild(0).gameObject.name == "poms")
        {
            legl.localScale = new Vector3(0.9f, 1, 0.9f);
            legr.localScale = new Vector3(0.9f, 1, 0.9f);
            footl.localScale = new Vector3(0.9f, 1, 0.9f);
            footr.localScale = new Vector3(0.9f, 1, 0.9f);
            jhip.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            jhip.localPosition = new Vector3(-0.44f, -0.07f, 0);
            jhip.localEulerAngles = new Vector3(0, 0, -90.08401f);
            jpd.localPosition = new Vector3(0.56f, -0.11f, 0);

            ok2.gameObject.SetActive(true);
            pom.enabled = false;

            DancePart.GetComponent<Armature>().animIndex = 8;

            AudioManager.Instance.PlaySoundEffect("Tools/lv.6/拉拉花");
        }

        if (SecondUIL.GetChild(0).gameObject.name == "loud_speaker")
        {
            ok3.gameObject.SetActive(true);
            loud.enabled = false;
            DancePart.GetComponent<Armature>().animIndex = 7;
            AudioManager.Instance.PlaySoundEffect("Tools/lv.6/大声公");
        }

        if (SecondUIL.GetChild(0).gameObject.name == "confetti")
        {
            AudioManager.Instance.PlaySoundEffect("Tools/lv.6/手持礼花");
            DancePart.GetComponent<Armature>().animIndex = 6;

            // The flash is switched off now, and finsh turns it back on 1.5 s later.
            finishParticle.animIndex = -1;
            finishParticle.gameObject.SetActive(false);
            Invoke("finsh", 1.5f);

            ok4.gameObject.SetActive(true);
            confet.enabled = false;

        }
        if (SecondUIL.GetChild(0).gameObject.name == "flag")
        {
            ok5.gameObject.SetActive(true);
            flag.enabled = false;
            AudioManager.Instance.PlaySoundEffect("Tools/lv.6/小旗子");
            DancePart.GetComponent<Armature>().animIndex = 9;
            // handL2 moves to the "Dialog" sorting layer, and this method never sets it back.
            handL2.sortingLayerName = "Dialog";

        }
        if (SecondUIL.GetChild(0).gameObject.name == "foam_fingers")
        {
            AudioManager.Instance.PlaySoundEffect("Tools/lv.6/泡沫手手");

            // The foam-finger step starts the comic sequence and unlocks the photo drag.
            StartCoroutine(LoadComic2());

            DancePart.GetComponent<Armature>().animIndex = 10;

            photo.enabled = true;

        }

        // Whatever branch ran, only handL1 stays visible, and every held prop is hidden. handL7 is
        // not touched here.
        handL1.transform.gameObject.SetActive(true);
        handL2.transform.gameObject.SetActive(false);
        handL3.transform.gameObject.SetActive(false);
        handL4.transform.gameObject.SetActive(false);
        handL5.transform.gameObject.SetActive(false);
        handL6.transform.gameObject.SetActive(false);
        confeti.gameObject.SetActive(false);
        louder.gameObject.SetActive(false);
        fingerX.gameObject.SetActive(false);
        flagX.gameObject.SetActive(false);
        cheerpoms.gameObject.SetActive(false);

        // These moves must come after the name checks above, because reparenting empties
        // SecondUIL. Each icon goes back to a fixed slot: x -773, -962, -1155, -1368 and -1571 at
        // y -82.008.
        pomsL.transform.SetParent(transform.GetChild(0));

        pomsL.DOLocalMove(new Vector3(-773, -82.008f, 0), 0.1f);

        loud_speakerL.transform.SetParent(transform.GetChild(0));

        loud_speakerL.DOLocalMove(new Vector3(-962, -82.008f, 0), 0.1f);

        confettiL.transform.SetParent(transform.GetChild(0));

        confettiL.DOLocalMove(new Vector3(-1155, -82.008f, 0), 0.1f);

        flagL.transform.SetParent(transform.GetChild(0));

        flagL.DOLocalMove(new Vector3(-1368, -82.008f, 0), 0.1f);

        foam_fingersL.transform.SetParent(transform.GetChild(0));

        foam_fingersL.DOLocalMove(new Vector3(-1571, -82.008f, 0), 0.1f);


        // SecondUIC slides to y -495.574 over 0.5 s.
        SecondUIC.DOLocalMoveY(-495.574f, 0.5f);
        FirstUIBar.DOLocalMoveX(-157, 0.5f);
        SecondUIBar.DOLocalMoveX(-563, 0.5f);
    }

    /// <summary>
    /// A timed sequence of about 19 s in all (1 + 1.5 + 3 + 13 + 0.5). It enters the comic module,
    /// shows the mask, swaps the Tocomic transforms for commic, destroys commic after 13 s,
    /// restores them, then starts the end dialog.
    /// </summary>
    IEnumerator LoadComic2()
    {
        ModuleManager.Instance.EnterModule("dailycare1.0_core_story_comic");

        yield return new WaitForSeconds(1);

        yield return new WaitForSeconds(1.5f);
        mapbutton.gameObject.SetActive(false);
        photobutton.gameObject.SetActive(false);
        maskcomic.gameObject.SetActive(true);

        AudioManager.Instance.PlaySoundEffect("Tools/lv.6/前5个工具使用完成播放");

        yield return new WaitForSeconds(3);

        Tocomic1.gameObject.SetActive(false);
        Tocomic2.gameObject.SetActive(false);
        Tocomic3.gameObject.SetActive(false);

        commic.gameObject.SetActive(true);

        yield return new WaitForSeconds(13);
        Destroy(commic.gameObject);

        Tocomic1.gameObject.SetActive(true);
        Tocomic2.gameObject.SetActive(true);
        Tocomic3.gameObject.SetActive(true);

        // The 0.5 s wait that follows matches this shrink tween, so the dialog appears only once
        // the mask has shrunk.
        maskcomic.DOScale(0, 0.5f);

        yield return new WaitForSeconds(0.5f);


        // Stops all current audio before the end-dialog music starts.
        AudioManager.Instance.StopAll(true);
        AudioManager.Instance.PlayBgMusic("BGM/4 - lv1,lv6最后对话", false);

        dialogover.gameObject.SetActive(true);

        FirstUIBar.gameObject.SetActive(false);

    }



    /// <summary>
    /// Stores "lv7" as 1 and writes the rate counter, and Save flushes both to disk before the
    /// scene leaves.
    /// </summary>
    public void Back()
    {

        PlayerPrefs.SetInt("lv7", 1);
        // The += runs first, so the incremented value is stored: 2 becomes 3.
        PlayerPrefs.SetInt("rateus", UnlockManager.sixrateus += 1);
        PlayerPrefs.Save();


        AudioManager.Instance.PlaySoundEffect("UI/congratulations");

        overP.Play();
        overP2.Play();

        // Disables the ToolIconButton on over's first child.
        over.GetChild(0).transform.GetComponent<ToolIconButton>().enabled = false;

        StartCoroutine(BackMap());
    }

    /// <summary>
    /// over appears at once, while yincang hides both dialogs only 0.5 s later.
    /// </summary>
    public void showover()
    {
        StartCoroutine(yincang());
        over.gameObject.SetActive(true);

    }

    IEnumerator yincang()
    {
        yield return new WaitForSeconds(0.5f);

        dialogAlex.gameObject.SetActive(false);
        dialogKylie.gameObject.SetActive(false);
    }


    /// <summary>
    /// Waits 1 s of scaled time, then creates the Loading prefab from Resources and sets "Map" as
    /// the next scene.
    /// </summary>
    IEnumerator BackMap()
    {
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        yield return new WaitForSeconds(1.0f);

        Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
        loading.nextScene = "Map";
    }


    /// <summary>
    /// Loads a PNG with WWW and puts it on sr. The old sprite and its texture are destroyed only if
    /// they are unpacked and were named by this method. Otherwise the reference is only cleared, so
    /// shared assets survive. callBack, if given, gets true on success and false on a load error.
    /// </summary>
    IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr, Action<bool> callBack = null)
    {
        WWW www = new WWW(ResManager.streamingAssetPath + url);

        yield return www;

        if (www.isDone)
        {
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && CheckCanDestroySprite(sr.sprite))
            {
                DestroyImmediate(sr.sprite.texture, false);
                DestroyImmediate(sr.sprite, false);
            }
            else
            {
                sr.sprite = null;
            }
            // A null or empty error string counts as success.
            if (www.error == null || www.error.Length == 0)
            {
                Texture2D texture = www.textureNonReadable;
                texture.wrapMode = TextureWrapMode.Clamp;

                // The sprite covers the whole texture, with a centred pivot and 100 pixels per
                // unit.
                sr.sprite = Sprite.Create(texture,
                    new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f, 100);
                // This name is what CheckCanDestroySprite matches on a later call, which marks the
                // sprite as one this method made.
                sr.sprite.name = DancePart.transform.name;
                texture.name = url;
                if (callBack != null)
                {
                    callBack(true);
                }
            }
            else
            {
                print(www.error + " " + url);
                if (callBack != null)
                {
                    callBack(false);
                }
            }
        }

        // The request is disposed whether the load worked or not.
        www.Dispose();
    }


    /// <summary>
    /// Returns true only when the sprite's name equals DancePart's transform name, which
    /// LoadTextureAndReplace assigns to each sprite it creates.
    /// </summary>
    private bool CheckCanDestroySprite(Sprite sp)
    {
        if (DancePart.transform.name == sp.name)
        {
            return true;
        }
        return false;
    }
}
