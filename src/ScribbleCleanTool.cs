using UnityEngine;

/// <summary>
/// Rubs the dirt off target. The target's sprite bounds are split into a grid of cells, all dirty
/// at first; each frame the tool is held (its UGUIDrag is dragging) every cell whose centre lies
/// within brushRadius (world units) of the tool's trigger point becomes clean. Progress is the
/// clean share, 0 to 1. Setting Progress makes that share clean again (0 makes it all dirty).
/// </summary>
public class ScribbleCleanTool : MonoBehaviour
{
    public SpriteRenderer target;
    public float brushRadius = 0.5f;

    private const int gridSize = 20;
    private bool[] m_Clean = new bool[gridSize * gridSize];
    private int m_CleanCount;
    private UGUIDrag m_Drag;

    public float Progress
    {
        get { return (float)m_CleanCount / m_Clean.Length; }
        set
        {
            m_CleanCount = Mathf.RoundToInt(Mathf.Clamp01(value) * m_Clean.Length);
            for (int i = 0; i < m_Clean.Length; i++)
            {
                m_Clean[i] = i < m_CleanCount;
            }
        }
    }

    void Awake()
    {
        m_Drag = GetComponent<UGUIDrag>();
    }

    void Update()
    {
        if (!target || !m_Drag || !m_Drag.isDragging)
        {
            return;
        }
        Vector3 point = m_Drag.triggerPos.position;
        Bounds bounds = target.bounds;
        float cellWidth = bounds.size.x / gridSize;
        float cellHeight = bounds.size.y / gridSize;
        for (int y = 0; y < gridSize; y++)
        {
            for (int x = 0; x < gridSize; x++)
            {
                int i = y * gridSize + x;
                if (m_Clean[i])
                {
                    continue;
                }
                float dx = bounds.min.x + (x + 0.5f) * cellWidth - point.x;
                float dy = bounds.min.y + (y + 0.5f) * cellHeight - point.y;
                if (dx * dx + dy * dy <= brushRadius * brushRadius)
                {
                    m_Clean[i] = true;
                    m_CleanCount++;
                }
            }
        }
    }
}
