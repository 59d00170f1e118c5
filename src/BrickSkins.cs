using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A brick's skins; the editor cycles 12 colours, so it holds at least 12.
/// </summary>
[Serializable]
public class BrickSkins : IEnumerable<BrickSkin>
{
    public BrickSkin[] Skins;

    public IEnumerator<BrickSkin> GetEnumerator()
    {
        return ((IEnumerable<BrickSkin>)Skins).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

[Serializable]
public class BrickSkin
{
    public string Name;
    public Material[] Materials;
}
