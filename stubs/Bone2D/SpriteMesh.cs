// Stand-in for Bone2D's SpriteMesh component: the texture and material Armature.ChangeSpriteMesh sets.
using UnityEngine;

namespace Bone2D
{
    public class SpriteMesh : MonoBehaviour
    {
        public Texture texture;
        public Material material;
    }
}
