// Stand-in for Bone2D's Armature component: keeps the colour and animation index the scripts set and
// swaps the texture of a named SpriteMesh under it. No skinning or animation is played.
using UnityEngine;

namespace Bone2D
{
    public class Armature : MonoBehaviour
    {
        public Color color = Color.white;

        public float animIndex { get; set; }

        // useMaterialBlock only chooses how the real library hands the texture to the renderer.
        public void ChangeSpriteMesh(string spriteMeshName, Texture texture, Material mat = null, bool useMaterialBlock = true)
        {
            foreach (SpriteMesh sm in GetComponentsInChildren<SpriteMesh>(true))
            {
                if (sm.gameObject.name != spriteMeshName) continue;
                sm.texture = texture;
                if (mat != null) sm.material = mat;
                return;
            }
        }
    }
}
