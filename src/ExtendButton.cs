/*
 * Draws a normal Image, then scales each vertex about the local origin so the drawn mesh ends up
 * Extend.x narrower and Extend.y shorter than the rect, while the rect itself keeps its full size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ExtendButton : Image
{

    [Header("Horizontal, Vertical")]
    [SerializeField]
    private Vector2 m_Extend;

    public Vector2 Extend
    {
        get { return m_Extend; }
        set { m_Extend = value; }
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);
        int count = toFill.currentVertCount;
        Rect rect = GetPixelAdjustedRect();
        // Keeps the base mesh unchanged when Extend exceeds the rect, which would give a negative
        // factor, or when a side is zero, which would divide by zero.
        if (rect.width < this.Extend.x || rect.height < this.Extend.y || rect.width == 0 || rect.height == 0)
        {
            return;
        }
        // Example: a 200-wide centred rect with Extend.x 20 gives 0.9, so a vertex at x 100 moves
        // to 90 and the mesh spans 180.
        float xFactor = (rect.width - this.Extend.x) / rect.width;
        float yFactor = (rect.height - this.Extend.y) / rect.height;
        List<UIVertex> vertexList = new List<UIVertex>();
        for (int i = 0; i < count; i++)
        {
            UIVertex vertex = new UIVertex();
            toFill.PopulateUIVertex(ref vertex, i);
            vertex.position.x *= xFactor;
            vertex.position.y *= yFactor;
            toFill.SetUIVertex(vertex, i);
        }
    }
}
