/// <summary>
/// The editor's choices, set by the menu before the editor or a custom stage opens.
/// </summary>
public static class MapEditor
{
    // "Create", "Edit" or "Play"; empty outside the editor.
    public static string EditMode = string.Empty;
    // "Normal", "Neon" or "Winter".
    public static string Map = "Normal";
    public static bool Versus;
    public static string Mode = string.Empty;
    // Save slot number, stored under the key "Slot" + Slot.
    public static int Slot;
}
