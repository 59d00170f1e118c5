/*
 * A custom stage as plain serializable data: Level keeps the map, versus flag, mode and preview
 * bytes, plus a list of Brick entries, each a grid cell with its type, hp and col.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A custom stage as saved by the editor, with a PNG preview.
/// </summary>
[Serializable]
public class Level
{
    public string map;
    public bool versus;
    public string mode;
    public byte[] image;
    public List<Brick> bricks = new List<Brick>();

    public Level(string map, bool versus, string mode, byte[] image)
    {
        this.map = map;
        this.versus = versus;
        this.mode = mode;
        this.image = image;
    }
}

[Serializable]
public class Brick
{
    public int x, y;
    public string type;
    public int hp, col;

    /// <summary>
    /// Only the two ints of the position are kept, as separate x and y fields.
    /// </summary>
    public Brick(Vector2Int position, string type, int hp, int col)
    {
        x = position.x;
        y = position.y;
        this.type = type;
        this.hp = hp;
        this.col = col;
    }
}
