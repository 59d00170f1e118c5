using UnityEngine;

/// Utility class to switch prefab objects at runtime through the Editor.
[ExecuteInEditMode]
[SelectionBase]
public abstract class PrefabSlot : MonoBehaviour
{
    /// The game object instance of the Prefab; serialized so a reloaded slot still finds its child.
    [field: SerializeField]
    public GameObject Instance { get; private set; }

    /// The prefab that is instantiated in this slot.
    public abstract GameObject Prefab { get; set; }


    /// Instantiates the prefab when the slot is loaded.
    protected void Awake()
    {
        // Because of ExecuteInEditMode, this also runs in the editor.
        Refresh();
    }

    /// Replaces the current instance with a new instance of the Prefab and notifies the listeners.
    public virtual void Refresh()
    {
        if (Instance)
        {
            // Destroy is not allowed outside play mode, so the editor path destroys immediately.
            if (Application.isPlaying)
            {
                Destroy(Instance);
            }
            else
            {
                DestroyImmediate(Instance);
            }
        }

        // A null prefab still clears the old instance, but no listeners are notified.
        if (!Prefab)
        {
            return;
        }

        // With worldPositionStays false, the instance keeps its prefab-local placement under this
        // slot.
        Instance = Instantiate(Prefab, transform, false);

        // Listeners on this object run after the new instance exists, so they can configure it.
        foreach (var listener in GetComponents<IPrefabSlotUpdateListener>())
        {
            listener.OnUpdate(this);
        }
    }
}
