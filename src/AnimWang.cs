using UnityEngine;
using Bone2D;

/// <summary>
/// Armature helper called to reset the animation.
/// </summary>
public class AnimWang : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Reset()
    {
        // -1 sets the armature's animIndex to -1.
        this.transform.GetComponent<Bone2D.Armature>().animIndex = -1;
    }
}
