/*
 * Standby sets the Alex armature to animation index 7.
 */
using UnityEngine;
using DG.Tweening;

public class AnimEvent5 : MonoBehaviour {
    public Bone2D.Armature Alex;
    void Start () {
    }
    void Update () {
    }
    public void Standby() {
        Alex.animIndex = 7f;
    }
}
