/*
 * Runs a dress-up screen: player choices swap images on a rigged character, DOTween slides the UI
 * panels and moves the character, and six marker objects (ok1 to ok6) record finished steps. The
 * public handlers are called from outside. ShowUI2 and CloseUI2 move panels, and the Change
 * methods load images from streaming assets, either through the two coroutines at the end of the
 * class or through ResManager callbacks. Each Change method also registers its image with
 * GameManager.FillHotSlot, and each Reset method undoes its matching Change. Update polls the
 * makeup pen's progress to set ok2 and shows overA once all six markers are on. Start must run
 * before any handler, because it caches mypart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using Bone2D;

public class DressUpController : MonoBehaviour {
    public Transform kyile;
    public Transform ok1,ok2,ok3,ok4,ok5,ok6;
    public Transform Air_Kylie;
    public Transform Tiphair,Tipface;
    public Transform RetshoesL, RetshoesR;
    public Transform jeanship,jeanspd;
    public Transform clothbody;
    public RectTransform firstUI;
    public RectTransform hairUIbar;
    public RectTransform comb1;
    public RectTransform SecondUIbar;
    public RectTransform UI2BarContent;
    public RectTransform soccerfacepL,headdressL,cloth_bodyL,cloth_downL,shoesL,overA;
    /// <summary>
    /// BodyPart found on kyile in Start; every Change and Reset handler reads its renderers and
    /// meshes through this field.
    /// </summary>
    private BodyPart mypart;
    public MakeupTool pen;
    public RenderTexturePainter faceDW;
    string hairStyle;
    string combset;
    public ParticleSystem hairP;
    public ParticleSystem shoesP;
    public ParticleSystem clothdownP;
    public ParticleSystem clothP;
    public Image penprogress;
    public Sprite restCloth;
    public Sprite retClothDown;
    bool overShown=false;

    private void Start()
    {
        mypart = kyile.GetComponent<BodyPart>();
    }
    private void Update()
    {
        // Scales progress so the bar is full at 1.2, the same threshold tested next; for example,
        // Progress 0.6 gives 0.6 * 10 / 12 = 0.5.
        penprogress.fillAmount = pen.Progress * 10 / 12;
        // The test on ok2 makes this block run once: after ok2 is activated, later frames skip it,
        // because nothing shown here turns ok2 off again.
        if (pen.Progress >= 1.2f&&ok2.gameObject.activeSelf==false)
        {
            Air_Kylie.DOScale(0.4f,1f);
            Air_Kylie.DOLocalMoveY(-2.6f,1f);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.4/彩绘2");
            hairP.Play();
            ok2.gameObject.SetActive(true);
        }
        // Checked every frame; overA can appear only after the pen step, comb, headdress, top,
        // bottoms and shoes have each set their marker.
        if (ok1.gameObject.activeSelf == true && ok2.gameObject.activeSelf == true && ok3.gameObject.activeSelf == true && ok4.gameObject.activeSelf == true && ok5.gameObject.activeSelf == true && ok6.gameObject.activeSelf == true)
         {
            // The overShown flag keeps overA from being reactivated on later frames. overA is shown
            // only on the first frame when all six markers are on.
            if (overShown==false&&overA.gameObject!=null)
            {
             overA.gameObject.SetActive(true);   
            }
            overShown = true;  
         }
    }
    /// <summary>
    /// combStrokes counts calls to comb and goes back to 0 every 20. isplay stays false while a
    /// comb sound is playing.
    /// </summary>
    int combStrokes=0;
    bool isplay = true;




    /// <summary>
    /// Plays a click, creates the Loading prefab from Resources and gives it the next scene name;
    /// the scene change itself is left to Loading.
    /// </summary>
    public void over() {
        AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        Loading load = Instantiate<Loading>(Resources.Load<Loading>("Loading"));
        load.nextScene = "Map";
    }

    /// <summary>
    /// Shows the hair hint for two seconds. Each Changehair call starts its own copy, so an earlier
    /// copy can hide the hint before a later copy's two seconds are over.
    /// </summary>
    IEnumerator HairTip() {

        Tiphair.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        Tiphair.gameObject.SetActive(false);
    }
    IEnumerator faceTip()
    {

        Tipface.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        Tipface.gameObject.SetActive(false);
    }
    /// <summary>
    /// Always slides firstUI to x = 3. "1" opens the hair bar, while "2" to "6" move the matching
    /// category button into UI2BarContent at (6, -13) and slide SecondUIbar to x = 37. Any other
    /// string only moves firstUI.
    /// </summary>
    public void ShowUI2(string i) {
        firstUI.DOLocalMoveX(3, 0.5f);
        if (i == "1")
        {
            hairUIbar.DOLocalMoveX(57, 1f);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        }
        if (i == "2")
        {
            soccerfacepL.SetParent(UI2BarContent);
            soccerfacepL.localPosition = new Vector3(6,-13,0);
            SecondUIbar.DOLocalMoveX(37, 0.5f);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.4/彩绘");
        }
        if (i == "3")
        {
            headdressL.SetParent(UI2BarContent);
            headdressL.localPosition = new Vector3(6, -13, 0);
            SecondUIbar.DOLocalMoveX(37, 0.5f);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        }
        if (i == "4")
        {
            cloth_bodyL.SetParent(UI2BarContent);
            cloth_bodyL.localPosition = new Vector3(6, -13, 0);
            SecondUIbar.DOLocalMoveX(37, 0.5f);
            AudioManager.Instance.PlaySoundEffect("Tools/lv.4/上衣");
        }
        if (i == "5")
        {
            cloth_downL.SetParent(UI2BarContent);
            cloth_downL.localPosition = new Vector3(6, -13, 0);
            SecondUIbar.DOLocalMoveX(37, 0.5f);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        }
        if (i == "6")
        {
            shoesL.SetParent(UI2BarContent);
            shoesL.localPosition = new Vector3(6, -13, 0);
            SecondUIbar.DOLocalMoveX(37, 0.5f);
            AudioManager.Instance.PlaySoundEffect("anniu_katong5");
        }
    }
    /// <summary>
    /// Undoes the zoom, returns firstUI to x = 215, drops the bar content to y = -760 and hides the
    /// pen.
    /// </summary>
    public void CloseUI2() {
        Air_Kylie.DOScale(0.4f, 1f);
        Air_Kylie.DOLocalMoveY(-2.6f, 1f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
        firstUI.DOLocalMoveX(215, 0.5f);
        UI2BarContent.DOLocalMoveY(-760, 0.2f);
        pen.gameObject.SetActive(false);
        // Tweens run over time, so localPosition.x is unchanged when the next test runs. If the
        // hair bar was open at x = 57, this call only starts sliding it back, and the category
        // buttons stay where they are until a later call finds the bar at or below -320.
        if (hairUIbar.localPosition.x != -325) {
            hairUIbar.DOLocalMoveX(-325, 0.2f);
            comb1.DOLocalMoveX(1445, 1f);
        }
        if (hairUIbar.localPosition.x <= -320)
        {
            // Puts the five category buttons back under this object's first child at fixed x
            // positions along y = -280. SecondUIbar is snapped back, not tweened.
            soccerfacepL.SetParent(this.transform.GetChild(0));
            soccerfacepL.localPosition = new Vector3(-867, -280, 0);
            headdressL.SetParent(this.transform.GetChild(0));
            headdressL.localPosition = new Vector3(-1034, -280, 0);
            cloth_bodyL.SetParent(this.transform.GetChild(0));
            cloth_bodyL.localPosition = new Vector3(-1176, -280, 0);
            cloth_downL.SetParent(this.transform.GetChild(0));
            cloth_downL.localPosition = new Vector3(-1332, -280, 0);
            shoesL.SetParent(this.transform.GetChild(0));
            shoesL.localPosition = new Vector3(-1489, -280, 0);
            SecondUIbar.localPosition = new Vector3(-608, -182, 0);
        }

    }
    /// <summary>
    /// Only clears the painted face canvas; ok2 and the pen progress are not touched here.
    /// </summary>
    public void Resetfacedraw() {
        faceDW.ClearCanvas();
    }
    public void ResetHairdress() {
        mypart.hairdress.sprite = null;
    }
    /// <summary>
    /// Undoes ChangeClotBody: the body goes back from y = -0.06 to -0.24, the arm parents hidden
    /// there are shown again, and restCloth replaces the loaded sprite.
    /// </summary>
    public void Resetcloth() {
        clothbody.localPosition = new Vector3(2.38f, -0.24f, 0);
        mypart.clothArmLEdit.transform.parent.gameObject.SetActive(true);
        mypart.clothArmREdit.transform.parent.gameObject.SetActive(true);
        mypart.clothBodyEdit.sprite = restCloth;

    }
    /// <summary>
    /// Undoes ChangeClotDown by restoring the positions it changed, showing jeanspd, setting
    /// retClothDown and showing the four leg parents again.
    /// </summary>
    public void Resetclothdown() {
        jeanspd.gameObject.SetActive(true);
        jeanspd.localPosition = new Vector3(0.83935f, -0.1289f, 0);
        jeanship.localPosition = new Vector3(0.069f, -0.128f, 0);
        mypart.clothdown.sprite = retClothDown;
        mypart.jeans_foreleg_l.transform.parent.gameObject.SetActive(true);
        mypart.jeans_foreleg_r.transform.parent.gameObject.SetActive(true);
        mypart.jeans_leg_l.transform.parent.gameObject.SetActive(true);
        mypart.jeans_leg_r.transform.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// The reverse of the visibility swap in Changeshoes; ok6 stays active.
    /// </summary>
    public void Resetshoes() {
        RetshoesL.gameObject.SetActive(true);
        RetshoesR.gameObject.SetActive(true);
        mypart.shoesL.gameObject.SetActive(false);
        mypart.shoesR.gameObject.SetActive(false);
    }


    /// <summary>
    /// Zooms in (scale 0.65, y = -8.81), turns on the pen and its dragging, and loads the chosen
    /// face image into the pen's first source texture. ok2 is set later by Update, once the pen's
    /// progress reaches 1.2.
    /// </summary>
    public void Changefacedraw(string i) {
        StartCoroutine(faceTip());
        pen.gameObject.SetActive(true);
        Air_Kylie.DOScale(0.65f, 1f);
        Air_Kylie.DOLocalMoveY(-8.81f, 1f);
        AudioManager.Instance.PlaySoundEffect("UI/congratulations");
        // For example, i = "3" gives module4/fsoccerfacep/soccerfacep_3.png, which is read
        // relative to ResManager.streamingAssetPath.
        var url = "module4/fsoccerfacep/soccerfacep_" + i + ".png";
        pen.transform.GetComponent<UGUIDrag>().enabled = true;
        StartCoroutine(ChangeToolSourceTex(url,pen));
        GameManager.Instance.FillHotSlot("face",url, mypart.face.transform, GameManager.HotSlot.SlotType.SpriteRenderer);

    }
    /// <summary>
    /// Sets ok3 at once, before the coroutine has loaded the texture, and switches the armature to
    /// animation index 3.
    /// </summary>
    public void Changeheaddress(string i) {
        hairP.Play();
        ok3.gameObject.SetActive(true);
        kyile.GetComponent<Armature>().animIndex = 3;
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        var url = "module4/headdress/headdress_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url, mypart.hairdress));
        GameManager.Instance.FillHotSlot("brow",url, mypart.hairdress.transform, GameManager.HotSlot.SlotType.SpriteRenderer);

    }
    /// <summary>
    /// The same top image is registered for the body slot and for both arm slots, each arm slot
    /// with its parent transform, and then both arm parents are hidden. Resetcloth shows them
    /// again.
    /// </summary>
    public void ChangeClotBody(string i) {
        clothP.Play();
        clothbody.localPosition = new Vector3(2.38f, -0.06f, 0);
        ok4.gameObject.SetActive(true);
        kyile.GetComponent<Armature>().animIndex = 3;
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        var url = "module4/clothbody/Jersey_top_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url, mypart.clothBodyEdit));
        GameManager.Instance.FillHotSlot("cloth_body",url, mypart.clothBodyEdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer);

        GameManager.Instance.FillHotSlot("cloth_arm_l",url, mypart.clothArmLEdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.clothArmLEdit.transform.parent);
        GameManager.Instance.FillHotSlot("cloth_arm_r",url, mypart.clothArmREdit.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.clothArmREdit.transform.parent);
        mypart.clothArmLEdit.transform.parent.gameObject.SetActive(false);
        mypart.clothArmREdit.transform.parent.gameObject.SetActive(false);

    }
    /// <summary>
    /// Hides jeanspd and moves it and jeanship to the changed positions that Resetclothdown later
    /// restores. The texture goes into clothdown, while the hip slot is registered against
    /// jeans_hip.
    /// </summary>
    public void ChangeClotDown(string i) {
        jeanspd.gameObject.SetActive(false);
        jeanspd.localPosition = new Vector3(0.75f, -0.12f, 0);
        jeanship.localPosition = new Vector3(-0.14f, 0.03f, 0);
        ok5.gameObject.SetActive(true);
        clothdownP.Play();
        kyile.GetComponent<Armature>().animIndex = 4;
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        var url = "module4/clothdown/Jersey_hip_"+i+".png";
        StartCoroutine(LoadTextureAndReplace(url, mypart.clothdown));
        GameManager.Instance.FillHotSlot("jeans_hip",url, mypart.jeans_hip.transform, GameManager.HotSlot.SlotType.SpriteRenderer);

        // The four leg slots get the same image, each with its parent, and those parents are then
        // hidden below.
        GameManager.Instance.FillHotSlot("jeans_leg_l",url, mypart.jeans_leg_l.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.jeans_leg_l.transform.parent);
        GameManager.Instance.FillHotSlot("jeans_leg_r",url, mypart.jeans_leg_r.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.jeans_leg_r.transform.parent);
        GameManager.Instance.FillHotSlot("jeans_foreleg_l",url, mypart.jeans_foreleg_l.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.jeans_foreleg_l.transform.parent);
        GameManager.Instance.FillHotSlot("jeans_foreleg_r",url, mypart.jeans_foreleg_r.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.jeans_foreleg_r.transform.parent);
        mypart.jeans_foreleg_l.transform.parent.gameObject.SetActive(false);
        mypart.jeans_foreleg_r.transform.parent.gameObject.SetActive(false);
        mypart.jeans_leg_l.transform.parent.gameObject.SetActive(false);
        mypart.jeans_leg_r.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Swaps the default shoes for the shoe meshes and sets ok6 straight away. The texture swap on
    /// both meshes happens later, in the ResManager callback.
    /// </summary>
    public void Changeshoes(string i) {
        shoesP.Play();
        kyile.GetComponent<Armature>().animIndex = 4;
        RetshoesL.gameObject.SetActive(false);
        RetshoesR.gameObject.SetActive(false);
        mypart.shoesL.gameObject.SetActive(true);
        mypart.shoesR.gameObject.SetActive(true);
        ok6.gameObject.SetActive(true);
        AudioManager.Instance.PlaySoundEffect("UI/blink");
        var url = "module4/shoes/shoe_" + i + ".png";
        // Both meshes are read into locals here, so the callback works on the meshes that existed
        // at call time.
        SpriteMesh sm1 = mypart.shoesL, sm2 = mypart.shoesR;
        ResManager.Instance.LoadAsset(new ResManager.Asset(url, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets), t => {
            var go = sm1;
            go.gameObject.SetActive(true);
            var newMaterial = Resources.Load<Material>("ChangeSet");
            var armature = go.GetComponentInParent<Armature>();
            // Without an Armature above the left shoe, neither texture is replaced and no slot is
            // filled, but the meshes and ok6 stay on.
            if (armature) {
                armature.ChangeSpriteMesh(sm1.name, t.texture, newMaterial);
                armature.ChangeSpriteMesh(sm2.name, t.texture, newMaterial);
                GameManager.Instance.FillHotSlot("shoes_lS",url, sm1.transform, GameManager.HotSlot.SlotType.SpriteMesh);
                GameManager.Instance.FillHotSlot("shoes_rS",url, sm2.transform, GameManager.HotSlot.SlotType.SpriteMesh);
            }
        });
    }
    /// <summary>
    /// Zooms in, hides the hair bar, brings the comb on screen at x = -149 and loads the stage-one
    /// hair image. The hot slot is given the stage-three image (url3), which combing reaches last.
    /// </summary>
    public void Changehair(string i) {
        StartCoroutine(HairTip());
        Air_Kylie.DOScale(0.65f, 1f);
        Air_Kylie.DOLocalMoveY(-8.81f, 1f);
        hairUIbar.DOLocalMoveX(-325, 0.5f);
        AudioManager.Instance.PlaySoundEffect("Tools/lv.4/梳子");
        var url1 = "module4/hair/hair_" + i + "_1.png";
        var url2 = "module4/hair/hair_blow_2.png";
        var url22 = "module4/hair/hair_blow_4.png";
        var url3 = "module4/hair/hair_" + i + "_3.png";
        // hairStyle and combset hold the chosen style for comb(). combset begins as the
        // first-stage path, so the first round of combing advances to stage 2.
        hairStyle = i;
        mypart.hair0.GetComponent<MeshRenderer>().enabled = false;
        mypart.hair.enabled = true;
        mypart.hairblow.transform.GetComponent<MeshRenderer>().enabled = false;
        StartCoroutine(LoadTextureAndReplace(url1, mypart.hair));
        combset = url1;
        GameManager.Instance.FillHotSlot("hair",url3, mypart.hair.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.hair.transform.parent);
        // Styles "1" and "3" only register hairblowC with url2 and leave the hairblow mesh
        // renderer off. Styles "2" and "4" load hair_blow_2 or hair_blow_4 onto the hairblow mesh
        // through the armature and turn its renderer on.
        if (i == "1" || i == "3") {
            GameManager.Instance.FillHotSlot("hairblow",url2, mypart.hairblowC.transform, GameManager.HotSlot.SlotType.SpriteRenderer, mypart.hairblowC.transform.parent);
        }
        if (i == "2") {
            ResManager.Instance.LoadAsset(new ResManager.Asset(url2, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets), t => {
                var go = mypart.hairblow;
                go.gameObject.SetActive(true);
                var newMaterial = Resources.Load<Material>("ChangeSet");
                var armature = go.GetComponentInParent<Armature>();
                if (armature) {
                    armature.ChangeSpriteMesh(mypart.hairblow.name, t.texture, newMaterial);
                    GameManager.Instance.FillHotSlot("hairblow",url2, mypart.hairblow.transform, GameManager.HotSlot.SlotType.SpriteMesh);
                }
            });
            mypart.hairblow.transform.GetComponent<MeshRenderer>().enabled = true;
        }
        if (i == "4") {
            ResManager.Instance.LoadAsset(new ResManager.Asset(url22, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets), t => {
                var go = mypart.hairblow;
                go.gameObject.SetActive(true);
                var newMaterial = Resources.Load<Material>("ChangeSet");
                var armature = go.GetComponentInParent<Armature>();
                if (armature) {
                    armature.ChangeSpriteMesh(mypart.hairblow.name, t.texture, newMaterial);
                    GameManager.Instance.FillHotSlot("hairblow",url22, mypart.hairblow.transform, GameManager.HotSlot.SlotType.SpriteMesh);
                }
            });
            mypart.hairblow.transform.GetComponent<MeshRenderer>().enabled = true;        
        }
        comb1.DOLocalMoveX(-149, 1f);
    }

    /// <summary>
    /// Called once per comb contact. Every 20th call moves the hair one stage on. For example,
    /// after Changehair("2"), calls 1 to 19 only play sound, call 20 loads hair_2_2.png and clears
    /// combset, and call 40 loads hair_2_3.png, closes the panels, sets ok1 and moves the comb off
    /// to x = 483. Each later batch of 20 repeats that final stage.
    /// </summary>
    public void comb(CollisionTriggerTool tool) {
        combStrokes++;
        StartCoroutine(playcomb());
        if (combStrokes >= 20) {
            combStrokes = 0;
            hairP.Play();
            AudioManager.Instance.PlaySoundEffect("UI/blink");
            // Only a first-stage path matches here. Null, or any other value, goes to the final
            // stage. If combing starts before Changehair has run, hairStyle is null and the path
            // becomes "hair__3.png".
            if (combset == "module4/hair/hair_1_1.png" || combset == "module4/hair/hair_2_1.png" || combset == "module4/hair/hair_3_1.png" || combset == "module4/hair/hair_4_1.png")
            {
                StartCoroutine(LoadTextureAndReplace("module4/hair/hair_" + hairStyle + "_2.png", mypart.hair));
                combset = null;
            }
            else
            {
                StartCoroutine(LoadTextureAndReplace("module4/hair/hair_" + hairStyle + "_3.png", mypart.hair));
              
                CloseUI2();
                ok1.gameObject.SetActive(true);
                Air_Kylie.DOScale(0.4f, 1f);
                Air_Kylie.DOLocalMoveY(-2.6f, 1f);
                comb1.DOLocalMoveX(483,1f);
            }
            // At each stage change, the comb tool is sent back to its start position and made
            // clickable again.
            tool.transform.GetComponent<UGUIDrag>().BackPosition();
            tool.transform.GetComponent<Image>().raycastTarget = true;
        }

    }
    /// <summary>
    /// Lets at most one swab sound start every 0.8 seconds; calls that come while isplay is false
    /// finish at once without sound.
    /// </summary>
    IEnumerator playcomb() {
        if (isplay==true)
        {
            AudioManager.Instance.PlaySoundEffect("SFX/swab");
            isplay = false;
            yield return new WaitForSeconds(0.8f);
            isplay = true;
        }
    }
    /// <summary>
    /// Downloads the image with WWW and turns it into a centred, 100 pixels-per-unit, FullRect
    /// sprite on sr. The old sprite and its texture are destroyed only when they are unpacked and
    /// carry the name this method gives its own sprites. Any other sprite is just unset. On a load
    /// error, the sprite stays null, the error and url are printed, and callBack gets false.
    /// </summary>
    IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr, System.Action<bool> callBack = null) {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone) {
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && CheckCanDestroySprite(sr.sprite)) {
                DestroyImmediate(sr.sprite.texture, false);
                DestroyImmediate(sr.sprite, false);
            } else {
                sr.sprite = null;
            }
            if (string.IsNullOrEmpty(www.error)) {
                Texture2D bodyTexture = www.textureNonReadable;
                bodyTexture.wrapMode = TextureWrapMode.Clamp;
                sr.sprite = Sprite.Create(bodyTexture, new Rect(0, 0, bodyTexture.width, bodyTexture.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);
                // Giving the sprite the BodyPart's name is what lets CheckCanDestroySprite
                // recognise it as one created here, so a later call can destroy it.
                sr.sprite.name = mypart.name;
                bodyTexture.name = url;
                if (callBack != null)
                    callBack(true);
            } else {
                print(www.error + " " + url);

                if (callBack != null)
                    callBack(false);
            }
        }
        www.Dispose();
    }


    /// <summary>
    /// Loads an image into the tool's first (index 0) or second (index 1) source texture,
    /// destroying the old one first. With any other index, the loaded texture is not stored
    /// anywhere. The error check comes after the texture has been assigned.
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

            Texture2D bodyTexture = www.textureNonReadable;
            bodyTexture.wrapMode = TextureWrapMode.Clamp;
            if (index == 0) {
                tool.sourceTex = bodyTexture;
            } else if (index == 1) {
                tool.sourceTex2 = bodyTexture;
            }
            if (callBack != null)
                callBack();
        }
        if (!string.IsNullOrEmpty(www.error)) {
            print(www.error);
        }
        www.Dispose();
    }
    /// <summary>
    /// True only when the sprite's name equals mypart.name, which is the name LoadTextureAndReplace
    /// gives every sprite it creates.
    /// </summary>
    private bool CheckCanDestroySprite(Sprite sp) {
        if (mypart.name == sp.name) {
            return true;
        } else {
            return false;
        }

    }
}
