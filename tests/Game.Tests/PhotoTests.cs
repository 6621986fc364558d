// The camera button's photo pop-up (capture, JPEG save, gallery and shares) and module 6's photo tap.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Stands on the Canvas and records the camera messages the pop-up sends it (at the start: plane distance, pop-up scale).</summary>
public class CameraMessages : MonoBehaviour
{
    public readonly List<string> calls = new List<string>();
    /// <summary>
    /// The test expects a plane distance of 10000 and a pop-up x scale of 0 at the moment this
    /// message arrives.
    /// </summary>
    void OnCameraStart() { calls.Add("OnCameraStart " + GetComponent<Canvas>().planeDistance + " " + FindObjectOfType<PhotoPopUp>().transform.localScale.x); }
    void OnCameraOver() { calls.Add("OnCameraOver"); }
}

public class PhotoTests : GameTest
{
    /// <summary>
    /// The pop-up's saved image is read back from this path to check what was written.
    /// </summary>
    static readonly string SavedPath = Application.persistentDataPath + "/screenshot.jpg";

    public PhotoTests()
    {
        // Deleting any leftover file means the File.Exists waits only succeed once this test's own
        // save has finished.
        File.Delete(SavedPath);
        EngineHost.RegisterPrefab("PhotoPopUp", () => Scenes.Popup<PhotoPopUp>("PhotoPopUp", (p, m, c) =>
        {
            p.mask = m;
            p.container = c;
            p.photoIn = Scenes.Add<RectTransform>("photoIn", c);
            p.pic = Scenes.Obj("pic", p.photoIn, typeof(RawImage), typeof(AspectRatioFitter)).GetComponent<RawImage>();
            // A bare object stands in as the logo; its clone is found by the name "logo(Clone)" in
            // the full-screen test.
            p.logoPrefab = Scenes.Obj("logo");
        }));
    }

    public override void Dispose()
    {
        // downloadLink is static, so it is reset here to keep a link set by one test out of the
        // next.
        UnlockManager.downloadLink = string.Empty;
        base.Dispose();
    }

    /// <summary>A level with the camera button; with a zone, its corners are 2.5 x 1.25 world units (192 x 96 pixels).</summary>
    static CameraButtonController Level(bool zone)
    {
        CameraButtonController button = null;
        Scenes.Build("Level", () =>
        {
            Scenes.CameraAndCanvas().gameObject.AddComponent<CameraMessages>();
            button = Scenes.Add<CameraButtonController>("CameraButton");
            if (!zone) return;
            GameObject area = Scenes.Obj("CameraZone");
            area.tag = "CameraZone";
            // The corners span 2.5 x 1.25 world units; the expected 192 x 96 pixel capture works
            // out to 76.8 pixels per unit on both axes.
            Scenes.Obj("topLeft", area.transform).transform.position = new Vector3(-1.25f, 0.625f, 0f);
            Scenes.Obj("bottomRight", area.transform).transform.position = new Vector3(1.25f, -0.625f, 0f);
        });
        // One frame after the build lets the new components start before the button is clicked.
        Scenes.Frames();
        return button;
    }

    static PhotoPopUp Open(CameraButtonController button)
    {
        button.OnClickButton();
        return Object.FindObjectOfType<PhotoPopUp>();
    }

    static Texture2D SavedJpeg()
    {
        byte[] bytes = File.ReadAllBytes(SavedPath);
        // 0xFF 0xD8 is the JPEG start-of-image marker, so this rejects a file saved in any other
        // format.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2));
        Texture2D image = new Texture2D(2, 2);
        // LoadImage replaces the 2 x 2 placeholder size with the decoded image's size.
        Assert.True(image.LoadImage(bytes));
        return image;
    }

    /// <summary>
    /// Every request sent to the share plugin is recorded here, so the tests can count them and
    /// read their fields.
    /// </summary>
    static List<ShareSpace.SharePlugin.Request> Requests { get { return PluginManager.Instance.sharePlugin.requests; } }

    [Fact]
    public void Camera_button_saves_the_zone_as_jpeg_and_twitter_shares_it_with_the_link()
    {
        UnlockManager.downloadLink = "https://example.org/game";
        PhotoPopUp popUp = Open(Level(true));
        Assert.Same(GameObject.FindGameObjectWithTag("Canvas").transform, popUp.transform.parent);
        Assert.Equal(new Vector3(0f, -50f, 0f), popUp.transform.localPosition);

        Scenes.Until(() => File.Exists(SavedPath), 2f);
        Texture2D image = SavedJpeg();
        // The 192 x 96 capture matches the zone, and its aspect ratio 192 / 96 = 2 is passed to
        // the fitter.
        Assert.Equal(new[] { 192, 96 }, new[] { image.width, image.height });
        Assert.Equal(2f, popUp.pic.GetComponent<AspectRatioFitter>().aspectRatio);
        Assert.Equal(192, popUp.pic.texture.width);
        Assert.Equal(Vector3.one, popUp.transform.localScale);
        // The camera messages arrive in order; the plane distance goes back to 100 and the scale
        // back to one once the capture is over.
        Assert.Equal(new[] { "OnCameraStart 10000 0", "OnCameraOver" }, Object.FindObjectOfType<CameraMessages>().calls);
        Assert.Equal(100f, Object.FindObjectOfType<Canvas>().planeDistance);

        popUp.OnClickTwitter();
        ShareSpace.SharePlugin.Request tweet = Assert.Single(Requests);
        Assert.Equal("Twitter", tweet.channel);
        Assert.Equal(SavedPath, tweet.imagePath);
        // The tweet carries the saved path as its image and ends its text with the download link
        // set above.
        Assert.EndsWith("https://example.org/game", tweet.text);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Without_a_zone_the_whole_screen_is_taken_with_the_logo()
    {
        EngineHost.SetScreen(320, 240);
        Open(Level(false));
        Scenes.Until(() => GameObject.Find("logo(Clone)"), 1f);
        Assert.Equal(new Vector3(6000f, 3000f, 0f), GameObject.Find("logo(Clone)").transform.position);

        Scenes.Until(() => File.Exists(SavedPath), 2f);
        Texture2D image = SavedJpeg();
        // Without a zone the capture has the full screen size, 320 x 240 here.
        Assert.Equal(new[] { Screen.width, Screen.height }, new[] { image.width, image.height });
        // The logo exists only while the capture runs.
        Assert.Null(GameObject.Find("logo(Clone)"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Download_on_iphone_saves_to_the_gallery_and_a_denied_permission_shows_the_save_failed_alert()
    {
        EngineHost.SetPlatform(RuntimePlatform.IPhonePlayer);
        PhotoPopUp popUp = Open(Level(true));
        Scenes.Until(() => File.Exists(SavedPath), 2f);

        popUp.OnClickDown();
        // The iPhone download sends the exact bytes of the saved file.
        Assert.Equal(File.ReadAllBytes(SavedPath), Assert.Single(Requests).bytes);
        PluginManager.Instance.permissionGranted = false;
        // With permission denied, this second click adds no request; the alerts show the earlier
        // success followed by the failure message.
        popUp.OnClickDown();

        Assert.Single(Requests);
        Assert.Equal(new[] { "Saved succesfully.", "Fail to save. This app does not have the access to your photos or videos." },
            PluginManager.Instance.internalSDk.alerts);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Shares_before_the_save_do_nothing()
    {
        PhotoPopUp popUp = Open(Level(true));
        // Two frames are not enough for the save to finish (the file is still absent at the end),
        // so each share click must send nothing.
        Scenes.Frames(2);
        popUp.OnClickFB();
        popUp.OnClickTwitter();
        popUp.OnClickEmail();
        Assert.Empty(Requests);
        Assert.False(File.Exists(SavedPath));
    }

    [Fact]
    public void Photo_tap_poses_in_range_blocks_a_second_tap_opens_the_popup_and_comes_back()
    {
        EngineHost.SetScreen(64, 48);
        photo p = null;
        GameObject tagged = null;
        Scenes.Build("module6", () =>
        {
            Scenes.CameraAndCanvas();
            p = Scenes.Add<photo>("photo");
            p.light = Scenes.Obj("light").transform;
            p.light.gameObject.SetActive(false);
            p.Textrue = Scenes.Obj("Textrue").transform;
            p.Textrue.gameObject.SetActive(false);
            p.Tip = Scenes.Obj("Tip").transform;
            p.takephoto = Scenes.Add<ToolIconButton>("takephoto");
            p.takephoto.onClick.AddListener(p.photofind);
            p.Alex = Scenes.Add<Bone2D.Armature>("Alex");
            p.Kylie = Scenes.Add<Bone2D.Armature>("Kylie");
            // The object tagged "photo" is expected to be hidden during the capture and shown
            // again afterwards.
            tagged = Scenes.Obj("photoFrame");
            tagged.tag = "photo";
        });
        Scenes.Frames();
        var alex = new HashSet<float>();
        var kylie = new HashSet<float>();
        // Sixty shots give the random pose choice enough draws to show all of its values.
        for (int shot = 0; shot < 60; shot++)
        {
            Scenes.Click(p.takephoto);
            alex.Add(p.Alex.animIndex);
            kylie.Add(p.Kylie.animIndex);
            // This second click, made right away, must be ignored; the voice count of 60 below
            // proves one shot per pair of clicks.
            Scenes.Click(p.takephoto);
            // Only the first shot is followed through the flash and capture timing; later shots
            // call openphoto straight away.
            if (shot > 0)
            {
                p.openphoto();
                continue;
            }
            // The list starts with false so that flashes[i - 1] always exists, and at i = 0 the
            // false short-circuits before index -1 is read.
            var flashes = new List<bool> { false, p.light.gameObject.activeSelf };
            for (int i = 0; i < 30; i++) { Scenes.Frames(); flashes.Add(p.light.gameObject.activeSelf); }
            // Two false-to-true edges mean the light flashes twice.
            Assert.Equal(2, flashes.Where((on, i) => on && !flashes[i - 1]).Count());
            Scenes.Until(() => Object.FindObjectOfType<PhotoPopUp>(), 2f);
            Scenes.Until(() => !tagged.activeSelf, 1f);
            // Pose index 7 is held while the capture is shown.
            Assert.Equal(7f, p.Alex.animIndex);
            Assert.True(p.Textrue.gameObject.activeSelf);
            // Once the button is enabled again, the tagged object is back and Textrue is hidden.
            Scenes.Until(() => p.takephoto.enabled, 2f);
            Assert.True(tagged.activeSelf);
            Assert.False(p.Textrue.gameObject.activeSelf);
        }
        AudioSource voice = Scenes.Sounds.First(s => s.clip.name == "Story/Alex/lv.6/3 - Cheese");
        Assert.Equal(60, voice.played.Count);
        // Over the shots, the first armature has used poses 4, 5 and 6, and the second 3, 4, 5 and
        // 11, so every choice has appeared.
        Assert.Equal(new float[] { 4, 5, 6 }, alex.OrderBy(v => v));
        Assert.Equal(new float[] { 3, 4, 5, 11 }, kylie.OrderBy(v => v));
        Assert.Empty(EngineHost.errors);
    }
}
