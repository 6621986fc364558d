/*
 * Holds the character's clothing, hair, face and animated mesh references, set in the Inspector,
 * and on Awake gathers ten of the editable renderers into a list that CheckSameSprite later scans.
 * Awake also does scene-specific setup: it hides the face in "Module2" and starts texture filling
 * on the child Armature in "Module6". AddOrderByOne lifts pairs of painters and target renderers
 * in sorting order.
 */
using System;
using System.Collections.Generic;
using Bone2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class BodyPart : MonoBehaviour {
    public bool isArmDirty;

    // Render targets
    public          SpriteRenderer clothBodyEdit = null;
    public          SpriteRenderer clothArmLEdit = null;
    public          SpriteRenderer clothArmREdit = null;
    public          SpriteRenderer clothdown     = null;

    public          SpriteRenderer shoesLEdit    = null;
    public          SpriteRenderer shoesREdit    = null;

    public          SpriteRenderer sockLEdit     = null;
    public          SpriteRenderer  sockREdit    = null;

    public          SpriteRenderer jeans_foreleg_r  = null;
    public          SpriteRenderer jeans_foreleg_l  = null;
    public          SpriteRenderer jeans_leg_l      = null;
    public          SpriteRenderer jeans_leg_r      = null;
    public          SpriteRenderer jeans_hip        = null;

    public          SpriteRenderer hair = null;
    public          SpriteRenderer hairblowC = null;
    public          SpriteRenderer hairdress = null;
    public          SpriteRenderer face = null;
    public          SpriteRenderer pomsL = null;
    public          SpriteRenderer pomsR = null;
    public SpriteRenderer fingerL = null;
    public SpriteRenderer fingerR = null;

    // mesh renderers for skinning animations
    public          SpriteMesh      hairblow = null;

    public          SpriteMesh      shoesL = null;
    public          SpriteMesh      shoesR = null;

    public          SpriteMesh      hair0 = null;

    public          SpriteMesh      louder = null;

    public          SpriteMesh      flag = null;
    public          SpriteMesh      confetti = null;

    public          int             mycount = 0;
    private         List<SpriteRenderer>    parts = new List<SpriteRenderer>();
    private         List<RenderTexturePainter>      painterParts = new List<RenderTexturePainter>();

    private void Awake()
    {
        // Only the "Module6" branch uses the armature; it is the first Armature found on this
        // object or its children.
        Armature        armature = GetComponentInChildren<Armature>();
        parts.Add(clothBodyEdit);
        parts.Add(clothArmLEdit);
        parts.Add(clothArmREdit);
        parts.Add(hair);
        parts.Add(hairdress);
        parts.Add(jeans_foreleg_r);
        parts.Add(jeans_foreleg_l);
        parts.Add(jeans_leg_l);
        parts.Add(jeans_leg_r);
        parts.Add(jeans_hip);

        if(SceneManager.GetActiveScene().name == "Module2")
        {
            face.enabled = false;
        }

        if (SceneManager.GetActiveScene().name == "Module6")
        {
            // The coroutine runs on this component, so Unity stops it if this object is disabled
            // or destroyed.
            StartCoroutine(GameManager.Instance.FillTextures(armature));
        }
    }

    // staggers the sorting order of the painters and places each target just above its painter
    private void AddOrderByOne(RenderTexturePainter[] standard, SpriteRenderer[] targets, int extraAdd = 0)
    {
        // The loop length comes from targets, so standard needs at least as many entries.
        for(int a = 0; a < targets.Length; a++)
        {
            // The offset cycles 1, 2, 3, 1, 2, 3 by index. For example, with extraAdd 0, a painter
            // at order 5 at index 1 becomes 7 and its target 8. The change is in place, so each
            // call adds the offset again.
            standard[a].sortingOrder = standard[a].sortingOrder + (a%3) + 1 + extraAdd;
            targets[a].sortingOrder = standard[a].sortingOrder + 1;
        }
    }

    // checks if any of the edited parts already shows a sprite with the same name
    public bool CheckSameSprite(Sprite sprite)
    {
        // The match is on the sprite name, not the Sprite reference, so a different asset with the
        // same name counts as a match.
        for(int count = parts.Count, i = 0; i< count; i++)
        {
            SpriteRenderer    editing = parts[i];
            // A renderer with no sprite counts as false here and is skipped.
            if (editing.sprite && editing.sprite.name == sprite.name)
            {
                return true;
            }
        }

        return false;
    }
}
