using UnityEngine;

/// <summary>
/// Swaps the mouth sprites when the armature triggers AnimTang.
/// </summary>
public class AnimAlex : MonoBehaviour
{
    private Bone2D.Armature Alex;
    public Transform mouseDown;
    public Transform mouseUp;
    bool isplay = true;

    // Use this for initialization
    void Start()
    {
        Alex = GetComponent<Bone2D.Armature>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void AnimTang()
    {
        mouseUp.gameObject.SetActive(false);
        mouseDown.gameObject.SetActive(true); 
    }
}
