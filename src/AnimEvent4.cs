using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Bone2D;
public class AnimEvent4 : MonoBehaviour
{
    public Armature Kylie;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {

    }
    /// <summary>
    /// Sets Kylie back to the idle animation, index 0.
    /// </summary>
    public void goback()
    {
        Kylie.animIndex = 0;
    }   

    
}
