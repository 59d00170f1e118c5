using UnityEngine;

/// <summary>
/// Sits on a brick prefab's root; position and size are in grid cells.
/// </summary>
public class LevelBuilderObject : MonoBehaviour
{
    public string TypeName;
    public BrickSkins Skins;
    public Vector2Int Position;
    public Vector2Int Size = Vector2Int.one;

    public int W => Size.x;
    public int H => Size.y;
}
