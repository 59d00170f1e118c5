using UnityEngine;

/// <summary>
/// The editor's board; its position is the grid's origin.
/// </summary>
public class EditorBoardGenerator : MonoBehaviour
{
    // True when the cell lies in [min, max).
    public static bool IsIn(Vector2Int point, Vector2Int min, Vector2Int max)
    {
        return point.x >= min.x && point.x < max.x && point.y >= min.y && point.y < max.y;
    }

    // True when the area of size cells at position overlaps [min, max).
    public static bool IsIn(Vector2Int position, Vector2Int size, Vector2Int min, Vector2Int max)
    {
        return position.x < max.x && position.x + size.x > min.x
            && position.y < max.y && position.y + size.y > min.y;
    }
}
