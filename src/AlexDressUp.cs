/*
 * Runs a dress-up level in which buttons call ShowUI2 to slide an item list under secondC. Picking
 * an item calls Changeshoes, ChangeClotBody, ChangeClotDown or Changefacedraw, which swap in edit
 * sprites, set an armature animation index, turn on a step marker and stream the art from
 * streaming assets through LoadTextureAndReplace or ChangeToolSourceTex. Combing is counted in
 * Changehair, and Update tracks face painting through the pen's Progress. CloseUI2 returns every
 * list and the character to place, and the Reset methods bring back the base sprites. Once all six
 * ok markers are active, Update shows overA, whose button calls over to save progress and load the
 * Map scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AlexDressUp : MonoBehaviour {
    /// <summary>
    /// First-level panel, tweened on X to -3 by combmove, to -50 by ShowUI2, and back to 213 by
    /// CloseUI2 or when combing finishes.
    /// </summary>
    public RectTransform firstUI;
    public RectTransform secondUI;
    /// <summary>
    /// Parent that ShowUI2 moves an item list under; CloseUI2 drops it to Y -760 and returns the
    /// lists to transform.GetChild(2).
    /// </summary>
    public RectTransform secondC;
    public RectTransform cloth_bodyL;
    public RectTransform cloth_downL;
    public RectTransform paintL;
    public RectTransform shoesL;
    public RectTransform air_comb;
    public RectTransform overA;

    /// <summary>
    /// Cached in Awake from alex; every Change and Reset method reaches the editable sprites
    /// through it, so Awake must run before any of them.
    /// </summary>
    BodyPart alexpart;
    public Transform alex;

    /// <summary>
    /// Step markers checked together in Update: ok1 is set by Changehair, ok2 by ChangeClotBody,
    /// ok3 by ChangeClotDown, ok4 by Update from the pen and ok5 by Changeshoes. None of the Reset
    /// methods clear them.
    /// </summary>
    public Transform ok1;
    public Transform ok2;
    public Transform ok3;
    public Transform ok4;
    public Transform ok5;
    public Transform ok6;
    public Transform hairTip;
    public Transform faceProgress;
    public Transform facetip;

    /// <summary>
    /// Null until the first 20-call round of Changehair, then holds the hair_1 path; it is only
    /// tested against null to choose what the next round does.
    /// </summary>
    string combset;
    public MakeupTool pen;
    public MakeupTool penwhite;
    public MakeupTool pendark;

    public ParticleSystem hairP;
    public ParticleSystem clothP;
    public ParticleSystem clothdownP;
    public ParticleSystem shoesP;
    public ParticleSystem overP;
    public ParticleSystem OverP2;

    public SpriteRenderer shoesLRet;
    public SpriteRenderer shoesRRet;
    public SpriteRenderer cloth;
    public SpriteRenderer clothl;
    public SpriteRenderer clothr;
    public SpriteRenderer hip;
    public SpriteRenderer legl;
    public SpriteRenderer legr;

    public Bone2D.Armature AelxA;

    /// <summary>
    /// Gate for playcomb, so the comb sound starts at most once per 0.8 seconds.
    /// </summary>
    private bool isplay = true;
    private bool whiteDone;
    void Awake () {
        // Loads hair_2 into the hair renderer as the starting style; Start then hides the hair's
        // parent renderer so only this streamed sprite shows.
        alexpart = alex.transform.GetComponent<BodyPart>();
        StartCoroutine(LoadTextureAndReplace("module5/hair/hair_2.png", alexpart.hair));
    }
    void Start () {
        alexpart.hair.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
        alexpart.hair.enabled = true;
    }
    
    void Update () {
        // While the pen's Image ignores raycasts, the bar follows Progress scaled by 10/9, so it
        // reads full at 0.9, the same threshold as below; Progress 0.45, for example, gives
        // fillAmount 0.5.
        if(!pen.transform.GetComponent<Image>().raycastTarget) {
            faceProgress.GetComponent<Image>().fillAmount = pen.Progress * 10f / 9f;
        }
        // whiteDone makes this run once, the first frame the white pen is full while its parent is
        // active.
        if(penwhite.Progress >= 1f && penwhite.transform.parent.gameObject.activeSelf && !whiteDone) {
            whiteDone = true;
            AudioManager.Instance.PlaySoundEffect("UI/blink");
            hairP.Play();
        }
        // ok4 doubles as the once-only flag: after it is activated this block no longer runs, and
        // the pen's first child stays hidden.
        if(pen.Progress >= 0.9f && !ok4.gameObject.activeSelf) {
            AudioManager.Instance.PlaySoundEffect("UI/blink");
            hairP.Play();
            pen.transform.GetChild(0).gameObject.SetActive(false);
            ok4.gameObject.SetActive(true);
        }
        // Keeps running every frame once all six markers are active, re-showing overA and
        // re-saving lv6 each time.
        if(ok1.gameObject.activeSelf && ok2.gameObject.activeSelf && ok3.gameObject.activeSelf && ok4.gameObject.activeSelf && ok5.gameObject.activeSelf && ok6.gameObject.activeSelf) {
            overA.gameObject.SetActive(true);
            PlayerPrefs.SetInt("lv6", 1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Saves lv6 and stores the incremented UnlockManager.sixrateus as rateus; += yields the new
    /// value, so a count of 2 becomes 3 in both places.
    /// </summary>
    public void over() {
        PlayerPrefs.SetInt("lv6", 1);
        PlayerPrefs.SetInt("rateus", UnlockManager.sixrateus += 1);
        PlayerPrefs.Save();
        overP.Play();
        // Disabling the button stops a second press from starting load again.
        overA.GetChild(0).GetComponent<Button>().enabled = false;
        StartCoroutine(load());
    }
    /// <summary>
    /// Plays the finishing sounds and effect, waits 1.5 seconds, then spawns the Loading prefab
    /// from Resources and sets its next scene to Map.
    /// </summary>
    IEnumerator load() {
        AudioManager.Instance.PlaySoundEffect("Tools/lv.5/完成所有工具");
        OverP2.Play();
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        yield return new WaitForSeconds(1.5f);
        AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
        loading.nextScene = "Map";
    }
    /// <summary>
    /// The string code picks the list: "2" body cloth, "3" lower cloth, "4" face paint, "5" and "6"
    /// shoes; each is reparented under secondC at (8, -13) and secondUI slides to X 56. "1" only
    /// plays the comb sound, and "4" also zooms alex to scale 1.5 at Y 12.47. air_comb is always
    /// slid out to X 239 first.
    /// </summary>
    public void ShowUI2(string i) {
        combmove2();
        firstUI.DOLocalMoveX(-50f, 0.5f);
        if (i == "1") {
            AudioManager.Instance.PlaySoundEffect("Tools/lv.5/使用梳子");
        }
        if(i == "2") {
            cloth_bodyL.SetParent(secondC);
            cloth_bodyL.localPosition = new Vector3(8f, -13f, 0f);
            secondUI.DOLocalMoveX(56f, 0.5f);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.5/换队服");
        }
        if (i == "3") {
            cloth_downL.SetParent(secondC);
            cloth_downL.localPosition = new Vector3(8f, -13f, 0f);
            secondUI.DOLocalMoveX(56f, 0.5f);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        }
        if (i == "4") {
            paintL.SetParent(secondC);
            paintL.localPosition = new Vector3(8f, -13f, 0f);
            secondUI.DOLocalMoveX(56f, 0.5f);
            alex.DOScale(1.5f, 1f);
            alex.DOLocalMoveY(12.47f, 1f);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.5/脸绘");
        }
        if (i == "5") {
            shoesL.SetParent(secondC);
            shoesL.localPosition = new Vector3(8f, -13f, 0f);
            secondUI.DOLocalMoveX(56f, 0.5f);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        }
        if (i == "6") {
            shoesL.SetParent(secondC);
            shoesL.localPosition = new Vector3(8f, -13f, 0f);
            secondUI.DOLocalMoveX(56f, 0.5f);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.5/备战图连线小游戏弹窗");
        }
    }
    /// <summary>
    /// Brings air_comb in to X -157, zooms alex exactly as ShowUI2 does for "4", and shows hairTip.
    /// </summary>
    public void combmove() {
        AudioManager.Instance.PlaySoundEffect("UI/congratulations");
        air_comb.DOLocalMoveX(-157f, 0.5f);
        alex.DOScale(1.5f, 1f);
        alex.DOLocalMoveY(12.47f, 1f);
        firstUI.DOLocalMoveX(-3f, 0.5f);
        hairTip.gameObject.SetActive(true);
    }
    public void combmove2() {
        air_comb.DOLocalMoveX(239f, 0.5f);
    }
    /// <summary>
    /// Reverses ShowUI2 and the zoom: alex back to scale 1 at Y 19.5518, secondC down to Y -760,
    /// pen hidden, and all four lists reparented under transform.GetChild(2) at fixed X slots on Y
    /// -280, so that child index must remain the list container. secondUI snaps back at once
    /// instead of tweening.
    /// </summary>
    public void CloseUI2 () {
        alex.DOScale(new Vector3(1f, 1f, 1f), 1f);
        alex.DOLocalMoveY(19.5518f, 1f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
        firstUI.DOLocalMoveX(213f, 0.5f);
        secondC.DOLocalMoveY(-760f, 0.2f);
        pen.gameObject.SetActive(false);
        paintL.SetParent(transform.GetChild(2));
        paintL.localPosition = new Vector3(-732f, -280f, 0f);
        cloth_bodyL.SetParent(transform.GetChild(2));
        cloth_bodyL.localPosition = new Vector3(-390f, -280f, 0f);
        cloth_downL.SetParent(transform.GetChild(2));
        cloth_downL.localPosition = new Vector3(-560f, -280f, 0f);
        shoesL.SetParent(transform.GetChild(2));
        shoesL.localPosition = new Vector3(-897f, -280f, 0f);
        secondUI.localPosition = new Vector3(-209, -84, 0f);
    }
    /// <summary>
    /// Shows the base shoe renderers again and hides the four edit objects Changeshoes turned on;
    /// ok5 stays active.
    /// </summary>
    public void Rsetshoes() {
        shoesLRet.transform.GetComponent<SpriteRenderer>().enabled = true;
        shoesRRet.transform.GetComponent<SpriteRenderer>().enabled = true;
        alexpart.shoesLEdit.gameObject.SetActive(false);
        alexpart.shoesREdit.gameObject.SetActive(false);
        alexpart.sockLEdit.gameObject.SetActive(false);
        alexpart.sockREdit.gameObject.SetActive(false);
    }
    /// <summary>
    /// Undoes ChangeClotBody by re-enabling the base renderers and disabling the edit renderers;
    /// the loaded sprites remain assigned for the next change.
    /// </summary>
    public void ResetclothBody() {
        clothl.enabled = true;
        clothr.enabled = true;
        cloth.enabled = true;
        clothl.GetComponent<SpriteRenderer>().enabled = true;
        clothr.GetComponent<SpriteRenderer>().enabled = true;
        cloth.GetComponent<SpriteRenderer>().enabled = true;
        alexpart.clothBodyEdit.enabled = false;
        alexpart.clothArmREdit.enabled = false;
        alexpart.clothArmLEdit.enabled = false;
    }
    /// <summary>
    /// Undoes ChangeClotDown; here the jeans objects are deactivated rather than their renderers
    /// disabled.
    /// </summary>
    public void Resetclothdown() {
        legl.enabled = true;
        legr.enabled = true;
        hip.enabled = true;
        legl.GetComponent<SpriteRenderer>().enabled = true;
        legr.GetComponent<SpriteRenderer>().enabled = true;
        hip.GetComponent<SpriteRenderer>().enabled = true;
        alexpart.jeans_hip.gameObject.SetActive(false);
        alexpart.jeans_leg_r.gameObject.SetActive(false);
        alexpart.jeans_leg_l.gameObject.SetActive(false);
    }
    public void Resetfacedraw() {
        // Clears the painted canvas through faceDraw; ok4 is left as it is.
        faceDraw.ClearCanvas();
    }
    public RenderTexturePainter faceDraw;
    /// <summary>
    /// Loads painted_&lt;i&gt;.png as the pen's first source texture, so i = "3" streams
    /// module5/painter/painted_3.png. The pen and its first child are shown, and facetip only if
    /// assigned; Update then turns pen Progress into ok4.
    /// </summary>
    public void Changefacedraw(string i) {
        if(facetip != null) {
            facetip.gameObject.SetActive(true);
        }
        pen.transform.GetChild(0).gameObject.SetActive(true);
        AudioManager.Instance.PlaySoundEffect("UI/congratulations");
        string url2 = "module5/painter/painted_" + i + ".png";
        pen.gameObject.SetActive(true);
        StartCoroutine(ChangeToolSourceTex(url2, pen, 0));
        GameManager.Instance.FillHotSlot("face", url2, alexpart.face.transform, GameManager.HotSlot.SlotType.SpriteRenderer);
    }
    /// <summary>
    /// One item index picks both shoes_&lt;i&gt; and sock_&lt;i&gt;; each is loaded into the left
    /// and right edit renderers and passed to GameManager.FillHotSlot together with its parent. The
    /// base shoe renderers are hidden and the armature is set to index 3.
    /// </summary>
    public void Changeshoes(string i) {
        AelxA.animIndex = 3f;
        ok5.gameObject.SetActive(true);
        alexpart.sockLEdit.gameObject.SetActive(true);
        alexpart.sockREdit.gameObject.SetActive(true);
        alexpart.shoesLEdit.gameObject.SetActive(true);
        alexpart.shoesREdit.gameObject.SetActive(true);
        shoesLRet.transform.GetComponent<SpriteRenderer>().enabled = false;
        shoesRRet.transform.GetComponent<SpriteRenderer>().enabled = false;
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        shoesP.Play();
        string url2 = "module5/shoes/shoes_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url2, alexpart.shoesLEdit));
        StartCoroutine(LoadTextureAndReplace(url2, alexpart.shoesREdit));
        GameManager.Instance.FillHotSlot("shoes_l", url2, alexpart.shoesLEdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.shoesLEdit.transform.parent);
        GameManager.Instance.FillHotSlot("shoes_r", url2, alexpart.shoesREdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.shoesREdit.transform.parent);

        string url1 = "module5/shoes/sock_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url1, alexpart.sockLEdit));
        StartCoroutine(LoadTextureAndReplace(url1, alexpart.sockREdit));
        GameManager.Instance.FillHotSlot("socks_foot_l", url1, alexpart.sockLEdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.sockLEdit.transform.parent);
        GameManager.Instance.FillHotSlot("socks_foot_r", url1, alexpart.sockREdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.sockREdit.transform.parent);
    }
    /// <summary>
    /// Loads cloth_&lt;i&gt;, cloth_r_&lt;i&gt; and cloth_l_&lt;i&gt; from three folders into the
    /// body and arm edit renderers and sets the armature to index 1; unlike the lower-body path, it
    /// enables renderers rather than activating objects.
    /// </summary>
    public void ChangeClotBody(string i) {
        AelxA.animIndex = 1f;
        ok2.gameObject.SetActive(true);
        clothl.GetComponent<SpriteRenderer>().enabled = false;
        clothr.GetComponent<SpriteRenderer>().enabled = false;
        cloth.GetComponent<SpriteRenderer>().enabled = false;
        alexpart.clothBodyEdit.enabled = true;
        alexpart.clothArmREdit.enabled = true;
        alexpart.clothArmLEdit.enabled = true;
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        clothP.Play();
        string url = "module5/cloth/cloth/cloth_"+ i + ".png";
        StartCoroutine(LoadTextureAndReplace(url, alexpart.clothBodyEdit));
        GameManager.Instance.FillHotSlot("cloth", url, alexpart.clothBodyEdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.clothBodyEdit.transform.parent);
        string url1 = "module5/cloth/cloth_r/cloth_r_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url1, alexpart.clothArmREdit));
        GameManager.Instance.FillHotSlot("cloth_r", url1, alexpart.clothArmREdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.clothArmREdit.transform.parent);
        string url2 = "module5/cloth/cloth_l/cloth_l_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url2, alexpart.clothArmLEdit));
        GameManager.Instance.FillHotSlot("cloth_l", url2, alexpart.clothArmLEdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.clothArmLEdit.transform.parent);
    }
    /// <summary>
    /// Index i picks hip_&lt;i&gt;, leg_r_&lt;i&gt; and leg_l_&lt;i&gt;; the jeans objects are
    /// activated, the base hip and leg renderers hidden, and the armature set to index 2.
    /// </summary>
    public void ChangeClotDown(string i) {
        AelxA.animIndex = 2f;
        alexpart.jeans_hip.gameObject.SetActive(true);
        alexpart.jeans_leg_r.gameObject.SetActive(true);
        alexpart.jeans_leg_l.gameObject.SetActive(true);
        legl.GetComponent<SpriteRenderer>().enabled = false;
        legr.GetComponent<SpriteRenderer>().enabled = false;
        hip.GetComponent<SpriteRenderer>().enabled = false;
        ok3.gameObject.SetActive(true);
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        clothdownP.Play();
        string url = "module5/hip/hip/hip_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url, alexpart.jeans_hip));
        GameManager.Instance.FillHotSlot("hip_0", url, alexpart.jeans_hip.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.jeans_hip.transform.parent);
        string url1 = "module5/hip/leg_r/leg_r_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url1, alexpart.jeans_leg_r));
        GameManager.Instance.FillHotSlot("leg_r_0", url1, alexpart.jeans_leg_r.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.jeans_leg_r.transform.parent);
        string url2 = "module5/hip/leg_l/leg_l_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url2, alexpart.jeans_leg_l));
        GameManager.Instance.FillHotSlot("leg_l_0", url2, alexpart.jeans_leg_l.transform, GameManager.HotSlot.SlotType.SpriteRenderer, alexpart.jeans_leg_l.transform.parent);
    }

    /// <summary>
    /// While the gate is closed a call ends at once, so rapid comb hits yield one sound per 0.8
    /// seconds.
    /// </summary>
    IEnumerator playcomb() {
        if(isplay) {
            AudioManager.Instance.PlaySoundEffect("SFX/swab");
            isplay = false;
            yield return new WaitForSeconds(0.8f);
            isplay = true;
        }
    }
    /// <summary>
    /// Counts Changehair calls; every 20th call resets it and advances the hair.
    /// </summary>
    int combcount = 0;

    public ToolIconButton shuzi;
    /// <summary>
    /// The first 20 calls swap the first collider's sprite to hair_1 and record it in combset; the
    /// next 20 swap it to hair_0 and end the step: zoom back, tool hidden, ok1 on, panel out, shuzi
    /// disabled.
    /// </summary>
    public void Changehair(CollisionTriggerTool tool) {
        StartCoroutine(playcomb());
        combcount++;
        if(combcount >=20) {
            combcount = 0;
            AudioManager.Instance.PlaySoundEffect("UI/blink");
            hairP.Play();
            SpriteRenderer sr = tool.colliders[0].transform.GetComponent<SpriteRenderer>();
            if (combset == null) {
                string url2 = "module5/hair/hair_1.png";
                StartCoroutine(LoadTextureAndReplace(url2, sr));
                combset = url2;
            } else {
                StartCoroutine(LoadTextureAndReplace("module5/hair/hair_0.png", sr));
                alex.DOScale(new Vector3(1f, 1f, 1f), 1f);
                alex.DOLocalMoveY(19.5518f, 1f);
                tool.gameObject.SetActive(false);
                ok1.gameObject.SetActive(true);
                firstUI.DOLocalMoveX(213f, 0.5f);
                shuzi.enabled = false;
            }
            // After each round the tool returns to its start through UGUIDrag.BackPosition and
            // takes raycasts again.
            tool.transform.GetComponent<UGUIDrag>().BackPosition();
            tool.transform.GetComponent<Image>().raycastTarget = true;
        }
    }
    /// <summary>
    /// Streams a PNG from ResManager.streamingAssetPath plus url. The old sprite and texture are
    /// destroyed only when CheckCanDestroySprite finds the alex name that sprites built here carry;
    /// other sprites are just unassigned. On error the message and url are printed, callBack gets
    /// false, and no new sprite is set.
    /// </summary>
    IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr, System.Action<bool> callBack = null) {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if(www.isDone) {
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && CheckCanDestroySprite(sr.sprite)) {
                DestroyImmediate(sr.sprite.texture, false);
                DestroyImmediate(sr.sprite, false);
            } else {
                sr.sprite = null;
            }
            if(string.IsNullOrEmpty(www.error)) {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                // The sprite covers the whole texture with a centre pivot at 100 pixels per unit.
                sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);
                // Naming by alex.name marks the sprite as made here, so the next load may destroy
                // it; the texture takes the url as its name.
                sr.sprite.name = alex.name;
                tex.name = url;
                if(callBack != null) {
                    callBack(true);
                }
            } else {
                print(www.error + " " + url);
                if(callBack != null) {
                    callBack(false);
                }
            }
        }
        www.Dispose();
    }
    /// <summary>
    /// Index 0 replaces tool.sourceTex and 1 replaces sourceTex2, destroying the previous texture
    /// first; any other index loads the texture but assigns it to neither slot. Any error is
    /// printed after the swap.
    /// </summary>
    IEnumerator ChangeToolSourceTex(string url, MakeupTool tool, int index = 0, System.Action callBack = null) {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone) {
            if (index == 0 && tool.sourceTex) {
                DestroyImmediate(tool.sourceTex, false);
            } else if (index == 1 && tool.sourceTex2) {
                DestroyImmediate(tool.sourceTex2, false);
            }
            Texture2D tex = www.textureNonReadable;
            tex.wrapMode = TextureWrapMode.Clamp;
            if (index == 0) {
                tool.sourceTex = tex;
            } else if (index == 1) {
                tool.sourceTex2 = tex;
            }
            if (callBack != null) {
                callBack();
            }
        }
        if (!string.IsNullOrEmpty(www.error)) {
            print(www.error);
        }
        www.Dispose();
    }
    /// <summary>
    /// True only for sprites named like alex, which is how LoadTextureAndReplace tags its own.
    /// </summary>
    bool CheckCanDestroySprite(Sprite sp) {
        if(alex.name == sp.name) {
            return true;
        }
        return false;
    }
}
