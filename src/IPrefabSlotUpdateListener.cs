/// Called by PrefabSlot.Refresh after a new instance is made.
public interface IPrefabSlotUpdateListener
{
    void OnUpdate(PrefabSlot target);
}
