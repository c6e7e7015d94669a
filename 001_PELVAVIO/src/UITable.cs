using UnityEngine;

/// <summary>
/// A grid of equal cells that UITableElements children place themselves in. Cell (0, 0) is the
/// top left; the element's anchored position is the cell's point chosen by the alignments.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class UITable : MonoBehaviour
{
    public enum UITableAlignment
    {
        Start,
        Middle,
        End
    }

    [SerializeField]
    private Vector2 m_CellSize = new Vector2(100f, 100f);
    [SerializeField]
    private Vector2 m_Spacing = Vector2.zero;
    [SerializeField]
    private Vector2 m_Origin = Vector2.zero;

    /// <summary>
    /// The anchored position of the cell (column x, row y, zero-based), rows going down.
    /// </summary>
    public Vector2 GetElementPosition(int x, int y, UITableAlignment horizontalAlignment, UITableAlignment verticalAlignment)
    {
        float left = m_Origin.x + x * (m_CellSize.x + m_Spacing.x);
        float top = m_Origin.y - y * (m_CellSize.y + m_Spacing.y);
        return new Vector2(left + Offset(m_CellSize.x, horizontalAlignment), top - Offset(m_CellSize.y, verticalAlignment));
    }

    private static float Offset(float size, UITableAlignment alignment)
    {
        switch (alignment)
        {
            case UITableAlignment.Middle:
                return size * 0.5f;
            case UITableAlignment.End:
                return size;
            default:
                return 0f;
        }
    }
}
