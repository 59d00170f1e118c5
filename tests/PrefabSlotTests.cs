/*
 * Checks prefab slots, which keep one instance of a prefab as their child and apply the hit points
 * and skin from sibling components. A BrickPrefabSlot looks its prefab up by name in the set of
 * the BrickMap above it, while a ReferencePrefabSlot holds the prefab directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PrefabSlotTests : EngineTest
{
    private static readonly Material[] Red = { new Material() };

    private static GameObject Prefab(string name)
    {
        var go = Engine.Prefab(name);
        var o = go.AddComponent<LevelBuilderObject>();
        o.Skins = new BrickSkins { Skins = new[] { new BrickSkin { Name = "Red", Materials = Red } } };
        go.AddComponent<Renderer>();
        go.AddComponent<Block>();
        return go;
    }

    /// <summary>
    /// Builds the slot inactive and sets its private fields by name before activating it, so the
    /// first instance already gets hit points 4 and the Red skin.
    /// </summary>
    private static T Slot<T>(Transform parent, string field, object value) where T : PrefabSlot
    {
        var go = new GameObject("Slot");
        go.SetActive(false);
        go.transform.SetParent(parent);
        var slot = go.AddComponent<T>();
        Stage.Set(slot, field, value);
        Stage.Set(go.AddComponent<SetBrickHP>(), "_hp", 4);
        Stage.Set(go.AddComponent<SetBrickSkin>(), "_name", "Red");
        go.SetActive(true);
        return slot;
    }

    [Fact]
    public void SlotsShowTheirPrefab()
    {
        var set = new BrickSet { Prefabs = new[] { "A", "B" }.Select(n => new BrickPrefab { Name = n, Object = Prefab(n).GetComponent<LevelBuilderObject>() }).ToArray() };
        var map = new GameObject("Map", typeof(BrickMap));
        map.GetComponent<BrickMap>().Set = set;
        var slot = Slot<BrickPrefabSlot>(map.transform, "_name", "A");
        var a = slot.Instance;
        Assert.Equal("A(Clone)", a.name);
        Assert.Same(slot.transform, a.transform.parent);
        Assert.Equal(4, a.GetComponent<Block>().Hp);
        Assert.Same(Red, a.GetComponent<Renderer>().sharedMaterials);
        var copy = Object.Instantiate(slot.gameObject);
        Engine.Step();
        // A copied slot ends up with one child after a step, not two.
        Assert.Equal(1, copy.transform.childCount);

        slot.TypeName = "B";
        Assert.Equal("B(Clone)", slot.Instance.name);
        Assert.Equal(4, slot.Instance.GetComponent<Block>().Hp);
        // A name missing from the set destroys the old instance and leaves none.
        slot.TypeName = "X";
        Engine.Step();
        Assert.False(a);
        Assert.False(slot.Instance);

        var reference = Slot<ReferencePrefabSlot>(null, "_prefab", Prefab("B"));
        var b = reference.Instance;
        reference.Prefab = Prefab("A");
        Assert.Equal("A(Clone)", reference.Instance.name);
        // Setting the prefab to null likewise destroys the instance.
        reference.Prefab = null;
        Engine.Step();
        Assert.False(b || reference.Instance);
    }
}
