/*
 * Keeps the prefab in a serialized field and rebuilds the slot's instance whenever a new prefab is
 * assigned.
 */
using UnityEngine;

/// Reference holder for the Prefab objects.
[ExecuteInEditMode]
[SelectionBase]
public class ReferencePrefabSlot : PrefabSlot
{
    [SerializeField]
    private GameObject _prefab;

    public override GameObject Prefab
    {
        get => _prefab;
        set
        {
            _prefab = value;
            Refresh();
        }
    }
}
