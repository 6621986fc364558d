/*
 * Responds to events from the Armature animation on the same object. Start events move sprites to
 * the "Dialog" sorting layer. Completion events snap the jhip and jpd transforms back to fixed
 * poses and report a numbered step. Each step number higher than any seen before runs its unlock
 * once: it whitens the next lock image, enables a drag or raycast target and updates a counter
 * text on Home or Cuest. Start must run before OnCompleteAnim, because it fetches the Armature.
 */
using UnityEngine;
using Bone2D;

public class AnimEvent : MonoBehaviour {
    /// <summary>
    /// Stays null until Start runs, so an earlier OnCompleteAnim call would fail.
    /// </summary>
    private Armature myAnim;
    public RectTransform Home;
    public RectTransform Cuest;
    public ParticleSystem finishParticle;
    public Transform jhip, jpd;
    /// <summary>
    /// Begins at 0, so step numbers of zero or less never unlock anything.
    /// </summary>
    private int highestStep;
    public SpriteRenderer handl1;
    public SpriteRenderer pomes;
    public SpriteRenderer fingers;

    public Transform ok2;
    public Transform ok3;
    public Transform ok4;
    public Transform ok5;
    public Transform ok6;

    public UGUIDrag tool2;
    public UGUIDrag tool3;
    public UGUIDrag tool4;
    public UGUIDrag tool5;
    public UGUIDrag tool6;

    public Transform lock2;
    public Transform lock3;
    public Transform lock4;
    public Transform lock5;
    public Transform lock6;

    public UGUIDrag pom;
    public UGUIDrag loud;
    public UGUIDrag confet;
    public UGUIDrag flag;
    public UGUIDrag finger;
    // Use this for initialization
    void Start () {
        myAnim = GetComponent<Armature>();
    }
	public void fitpom()
    {
        finishParticle.Play();
    }
    public void PAnimStart()
    {
        pomes.sortingLayerName = "Dialog";
    }
    public void FAnimStart()
    {
        fingers.sortingLayerName = "Dialog";
    }
    public void OnCompleteAnim(string i)
    {
        // int.Parse throws if the event string is not an integer, and then none of the resets
        // below run.
        int step = int.Parse(i);
        // These resets run on every completion, including repeated or lower steps, so the rig
        // always returns to the same rest pose.
        handl1.sortingLayerName = "Default";
        myAnim.animIndex = 0;
        jhip.localScale = new Vector3(1,1,1);
        jhip.localPosition = new Vector3(-0.14f,-0.01f,0);
        jhip.localEulerAngles = new Vector3(0,0,-94.105f);
        jpd.localPosition = new Vector3(0.839f,-0.129f,0f);

        

        // Example: after step 3, a late "2" fails this test, so lock3 and confet stay as they
        // were.
        if (step > highestStep)
        {
            highestStep = step;

                // Branches compare the raw string, so only "1" to "5" written exactly match; "02"
                // would raise highestStep to 2 without unlocking anything.
                if (i == "2")
                {
                    Cuest.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "0 1";
                    lock3.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,1);
                    confet.GetComponent<ExtendButton>().raycastTarget = true;
                    confet.enabled = true;

                }
                if (i == "4")
                {
                    Cuest.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "0 2";
                    lock5.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
                    finger.enabled = true;
                }
            if (i == "1")
            {
                Home.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "0 1";
                pomes.sortingLayerName = "Default";
                lock2.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
                loud.GetComponent<ExtendButton>().raycastTarget = true;
            }
                if (i == "3")
                {

                    Home.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "0 2";
                    lock4.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
                    flag.enabled = true;
                }
                 if (i == "5") {
                    Home.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "0 3";
                    ok6.gameObject.SetActive(true);
                    tool6.enabled = false;
                    fingers.sortingLayerName = "Default";
                }
        }
    }
}
