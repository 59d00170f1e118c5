/*
 * Extends the grid layout so cell size is derived from the rect rather than set by hand. With
 * m_IsColumn the column count is fixed and the row count follows from the child count; otherwise
 * rows are fixed and columns follow. Each cell gets an equal share of the width and height left
 * after spacing and padding.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
public class AutoGridLayout : GridLayoutGroup
{

    [SerializeField]
    bool m_IsColumn = false;
    [SerializeField]
    int m_Column = 1;
    [SerializeField]
    int m_Row = 1;


    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();

        var rowCount = -1.0f;
        var colCount = -1.0f;
        if (m_IsColumn)
        {
            colCount = m_Column;
            if (colCount <= 0)
                colCount = 1;
            // colCount is a float, so this is float division: 7 children in 3 columns gives 2.33,
            // rounded up to 3 rows; with no children the Max keeps it at 1.
            rowCount = Mathf.Max(1, Mathf.CeilToInt(transform.childCount / colCount));
        }
        else
        {
            rowCount = m_Row;
            if (rowCount <= 0)
                rowCount = 1;
            colCount = Mathf.Max(1, Mathf.CeilToInt(transform.childCount / rowCount));
        }

        float xSize = 0;
        float ySize = 0;
        // Example: height 300, 3 rows, spacing.y 10, padding 5 top and bottom gives (300 - 20 -
        // 10) / 3 = 90 per cell.
        ySize = (rectTransform.rect.height - (rowCount - 1) * spacing.y - (padding.top + padding.bottom)) / rowCount;
        xSize = (rectTransform.rect.width - (colCount - 1) * spacing.x - (padding.right + padding.left)) / colCount;

        cellSize = new Vector2(xSize, ySize);
    }
}
