using System;
using UnityEngine;

/// <summary>
/// The brick prefabs of one map style.
/// </summary>
public class BrickSet : ScriptableObject
{
    public BrickPrefab[] Prefabs;
}

[Serializable]
public class BrickPrefab
{
    // Same as Object.TypeName; bricks are looked up by it.
    public string Name;
    public LevelBuilderObject Object;
}
