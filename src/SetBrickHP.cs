using UnityEngine;

/// Connects the hit points of the blocks as part of the prefabs.
[ExecuteInEditMode]
[SelectionBase]
public class SetBrickHP : MonoBehaviour, IPrefabSlotUpdateListener
{
    [SerializeField]
    private int _hp;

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

        // Reached from PrefabSlot.Refresh after a new instance is made. It returns early when
        // there is no instance, the slot is not a BrickPrefabSlot, or Set is false.
        brick.Instance.GetComponent<Block>().Hp = _hp;
    }
}
