/*
 * Drives a fill bar from the towel's cleaning progress times two, so progress 0.25 fills half and
 * 0.5 fills it all. When the fill is exactly 1 and the parent is active, it fires once: particles,
 * sound, ok1, animation, and towel2 stops taking raycasts.
 */
using UnityEngine;
using UnityEngine.UI;
public class progresstowel : MonoBehaviour
{
    Image Pgress;
    public ParticleSystem towelParticle;
    public ScribbleCleanTool towel;
    public PaintCompleteChecker two;
    public Transform ok1;
    public Bone2D.Armature Alxe;
    public Image towel2;
    bool once = true;
    // Use this for initialization
    void Start()
    {
        Pgress = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        Pgress.fillAmount = towel.Progress * 2f;
        if (Pgress.fillAmount == 1 && transform.parent.gameObject.activeSelf && once)
        {
            once = false;
            towelParticle.Play();
            AudioManager.Instance.PlaySoundEffect("UI/shiny", 1f);
            ok1.gameObject.SetActive(true);
            Alxe.animIndex = 7;
            towel2.raycastTarget = false;
        }
    }

}
