using UnityEngine;

/// <summary>
/// A dragged pen that paints sourceTex onto painterCanvas: each frame it is held (its UGUIDrag is
/// dragging) with its trigger point inside one of its containers (world bounds of their
/// SpriteRenderer or Collider2D; no containers means anywhere on the canvas), the brush copies
/// the source picture's pixels under it onto the canvas, joined to the previous point; leaving
/// the containers or letting go ends the stroke. Progress adds, for each stroke, the pixels that
/// stroke covered (not counting the same pixel twice within it) divided by the area the source
/// picture covers on the canvas. One stroke over the whole picture adds 1, and painting over it
/// again in a new stroke keeps adding, so Progress is not capped at 1 (the levels wait for
/// 0.2 … 1.2). sourceTex2 is the second picture slot the levels fill; painting uses sourceTex.
/// </summary>
public class MakeupTool : MonoBehaviour
{
    public RenderTexturePainter painterCanvas;
    public Transform[] containers;
    public Texture2D sourceTex;
    public Texture2D sourceTex2;

    public float Progress { get; private set; }

    private UGUIDrag m_Drag;
    private RenderTexturePainter m_Painting;
    private RenderTexturePainter m_AreaPainter;
    private Texture2D m_AreaSource;
    private int m_Area;

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
    }

    void Update()
    {
        if (!m_Drag || !m_Drag.isDragging || !painterCanvas || !sourceTex || !InContainers(m_Drag.triggerPos.position))
        {
            EndStroke();
            return;
        }
        Vector3 point = m_Drag.triggerPos.position;
        if (m_Painting != painterCanvas)
        {
            EndStroke();
            m_Painting = painterCanvas;
        }
        if (m_AreaPainter != painterCanvas || m_AreaSource != sourceTex)
        {
            m_AreaPainter = painterCanvas;
            m_AreaSource = sourceTex;
            m_Area = painterCanvas.OpaqueArea(sourceTex);
        }
        int painted = painterCanvas.PaintAt(point, sourceTex);
        if (m_Area > 0)
        {
            Progress += (float)painted / m_Area;
        }
    }

    void OnDisable()
    {
        EndStroke();
    }

    private void EndStroke()
    {
        if (m_Painting)
        {
            m_Painting.EndDraw();
        }
        m_Painting = null;
    }

    private bool InContainers(Vector3 point)
    {
        if (containers == null || containers.Length == 0)
        {
            return true;
        }
        foreach (Transform container in containers)
        {
            if (!container)
            {
                continue;
            }
            Collider2D c = container.GetComponent<Collider2D>();
            if (c)
            {
                if (c.OverlapPoint(point))
                {
                    return true;
                }
                continue;
            }
            SpriteRenderer sr = container.GetComponent<SpriteRenderer>();
            if (sr)
            {
                Bounds b = sr.bounds;
                if (point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
