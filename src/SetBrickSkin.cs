using System.Linq;
using UnityEngine;

/// Attaches the skin of the blocks as part of the prefabs.
[ExecuteInEditMode]
[SelectionBase]
public class SetBrickSkin : MonoBehaviour, IPrefabSlotUpdateListener
{
    [SerializeField]
    private string _name;

    // Provides an update for the Script's Inspector.
    public void OnUpdate(PrefabSlot target)
    {
        if (!target.Instance)
        {
            return;
        }

        var brick = target as BrickPrefabSlot;
        if (!brick)
        {
            return;
        }

        if (!brick.Set)
        {
            return;
        }

        // The first skin whose Name equals _name exactly. If none matches, the current materials
        // stay.
        var skin = brick.Instance.Skins.FirstOrDefault(e => e.Name == _name);
        if (skin == null)
        {
            return;
        }

        // Only the first renderer found in the children receives the skin.
        var renderer = brick.Instance.GetComponentInChildren<Renderer>();
        if (!renderer)
        {
            return;
        }

        // sharedMaterials takes the skin's array as is, without per-renderer material copies.
        renderer.sharedMaterials = skin.Materials;
    }
}
