using UnityEngine;

/// <summary>
/// A pixel canvas over its sprite. Init copies the SpriteRenderer's sprite (or a clear
/// width x height sheet when it has none) into a Texture2D of the same size and shows that instead;
/// a canvas not yet made by Init is made on first use. Drawing maps a screen point through
/// Camera.main and this transform to canvas pixels and paints a round brush (brushSize pixels
/// across) in penColor, or clear with isErase, stamped along the line from the previous point until
/// EndDraw. ClearCanvas puts the unpainted sprite back; ResetCanvas also forgets the previous point.
/// MakeupTool paints through PaintAt with a source picture (stretched over the canvas; its
/// transparent pixels stay unpainted); PaintAt returns the pixels the current stroke covered for
/// the first time, and OpaqueArea the canvas pixels the source covers.
/// </summary>
public class RenderTexturePainter : MonoBehaviour
{
    public float brushSize = 20f;
    public Color penColor = Color.black;
    public bool isErase;
    public int width = 256;
    public int height = 256;

    private SpriteRenderer m_Renderer;
    private Sprite m_BaseSprite;
    private Texture2D m_Canvas;
    private Color[] m_Base;
    private Color[] m_Pixels;
    private int[] m_StrokeMark;
    private int m_Stroke = 1;
    private int m_Width;
    private int m_Height;
    private float m_PixelsPerUnit = 100f;
    private Vector2 m_Pivot;
    private bool m_HasLast;
    private Vector2 m_Last;
    private Texture2D m_SourceTex;
    private Color[] m_SourcePixels;

    public int sortingOrder
    {
        get { return spriteRenderer.sortingOrder; }
        set { spriteRenderer.sortingOrder = value; }
    }

    private SpriteRenderer spriteRenderer
    {
        get
        {
            if (!m_Renderer)
            {
                m_Renderer = GetComponent<SpriteRenderer>();
            }
            return m_Renderer;
        }
    }

    public void Init()
    {
        if (m_Canvas == null)
        {
            m_BaseSprite = spriteRenderer.sprite;
        }
        m_Width = width;
        m_Height = height;
        m_Pivot = new Vector2(width * 0.5f, height * 0.5f);
        if (m_BaseSprite)
        {
            Rect rect = m_BaseSprite.rect;
            m_Width = Mathf.RoundToInt(rect.width);
            m_Height = Mathf.RoundToInt(rect.height);
            m_Pivot = m_BaseSprite.pivot;
            m_PixelsPerUnit = m_BaseSprite.pixelsPerUnit;
        }
        m_Base = new Color[m_Width * m_Height];
        if (m_BaseSprite && m_BaseSprite.texture)
        {
            Rect rect = m_BaseSprite.rect;
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    m_Base[y * m_Width + x] = m_BaseSprite.texture.GetPixel((int)rect.x + x, (int)rect.y + y);
                }
            }
        }
        m_Pixels = (Color[])m_Base.Clone();
        m_StrokeMark = new int[m_Pixels.Length];
        m_HasLast = false;
        m_Canvas = new Texture2D(m_Width, m_Height);
        m_Canvas.SetPixels(m_Pixels);
        m_Canvas.Apply();
        spriteRenderer.sprite = Sprite.Create(m_Canvas, new Rect(0, 0, m_Width, m_Height),
            new Vector2(m_Pivot.x / m_Width, m_Pivot.y / m_Height), m_PixelsPerUnit);
    }

    public void Drawing(Vector3 screenPos, object p2)
    {
        PaintAt(Camera.main.ScreenToWorldPoint(screenPos), null);
    }

    public void EndDraw()
    {
        m_HasLast = false;
        m_Stroke++;
    }

    public void ClearCanvas()
    {
        if (m_Canvas == null)
        {
            Init();
        }
        m_Pixels = (Color[])m_Base.Clone();
        m_Canvas.SetPixels(m_Pixels);
        m_Canvas.Apply();
    }

    public void ResetCanvas()
    {
        ClearCanvas();
        EndDraw();
    }

    internal int PaintAt(Vector3 worldPos, Texture2D source)
    {
        if (m_Canvas == null)
        {
            Init();
        }
        Vector3 local = transform.InverseTransformPoint(worldPos);
        Vector2 point = new Vector2(local.x * m_PixelsPerUnit + m_Pivot.x, local.y * m_PixelsPerUnit + m_Pivot.y);
        if (m_HasLast && point == m_Last)
        {
            return 0;
        }
        Color[] sourcePixels = source ? SourcePixels(source) : null;
        int count = 0;
        if (!m_HasLast)
        {
            count = Stamp(point, source, sourcePixels);
        }
        else
        {
            int steps = Mathf.CeilToInt(Vector2.Distance(m_Last, point) / Mathf.Max(1f, brushSize * 0.25f));
            for (int i = 1; i <= steps; i++)
            {
                count += Stamp(Vector2.Lerp(m_Last, point, (float)i / steps), source, sourcePixels);
            }
        }
        m_Last = point;
        m_HasLast = true;
        m_Canvas.SetPixels(m_Pixels);
        m_Canvas.Apply();
        return count;
    }

    internal int OpaqueArea(Texture2D source)
    {
        if (m_Canvas == null)
        {
            Init();
        }
        Color[] sourcePixels = SourcePixels(source);
        int area = 0;
        for (int y = 0; y < m_Height; y++)
        {
            for (int x = 0; x < m_Width; x++)
            {
                if (SourceAt(source, sourcePixels, x, y).a > 0f)
                {
                    area++;
                }
            }
        }
        return area;
    }

    private int Stamp(Vector2 center, Texture2D source, Color[] sourcePixels)
    {
        float radius = brushSize * 0.5f;
        int xMin = Mathf.Max(0, Mathf.FloorToInt(center.x - radius));
        int xMax = Mathf.Min(m_Width - 1, Mathf.CeilToInt(center.x + radius));
        int yMin = Mathf.Max(0, Mathf.FloorToInt(center.y - radius));
        int yMax = Mathf.Min(m_Height - 1, Mathf.CeilToInt(center.y + radius));
        int count = 0;
        for (int y = yMin; y <= yMax; y++)
        {
            for (int x = xMin; x <= xMax; x++)
            {
                float dx = x + 0.5f - center.x;
                float dy = y + 0.5f - center.y;
                if (dx * dx + dy * dy > radius * radius)
                {
                    continue;
                }
                Color color;
                if (sourcePixels != null)
                {
                    color = SourceAt(source, sourcePixels, x, y);
                    if (color.a <= 0f)
                    {
                        continue;
                    }
                }
                else
                {
                    color = isErase ? Color.clear : penColor;
                }
                int i = y * m_Width + x;
                m_Pixels[i] = color;
                if (m_StrokeMark[i] != m_Stroke)
                {
                    m_StrokeMark[i] = m_Stroke;
                    count++;
                }
            }
        }
        return count;
    }

    private Color[] SourcePixels(Texture2D source)
    {
        if (source != m_SourceTex)
        {
            m_SourceTex = source;
            m_SourcePixels = source.GetPixels();
        }
        return m_SourcePixels;
    }

    private Color SourceAt(Texture2D source, Color[] sourcePixels, int x, int y)
    {
        return sourcePixels[(y * source.height / m_Height) * source.width + x * source.width / m_Width];
    }
}
