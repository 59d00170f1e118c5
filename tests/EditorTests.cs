/*
 * Drives the level editor end to end through simulated input. Each test builds an editor scene
 * from code after setting static MapEditor options, then pulses named input actions one at a time
 * and checks the slots, the label texts and the saved level. The first test places, removes and
 * picks up bricks, saves slot 2 and reopens it in Play mode on another map. The second checks how
 * hit points, colors, brick types and the cursor wrap or clamp, and that the pause menu blocks
 * editing.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EditorTests : EngineTest
{
    /// <summary>
    /// Builds and loads an editor scene in the given mode and returns its LevelBuilder; the mode is
    /// static, so it must be set before the scene is built.
    /// </summary>
    private static LevelBuilder Editor(string mode)
    {
        MapEditor.EditMode = mode;
        Engine.RegisterScene("Editor", () =>
        {
            // Each set holds three prefabs whose names start with the map name, so a brick's
            // instance name shows which set it came from; index 1 is two cells wide and every
            // prefab gets twelve skins, C0 to C11.
            BrickSet Set(string map) => new BrickSet { Prefabs = new[] { "Normal", "Long", "Undestroyable" }.Select((t, i) =>
            {
                var o = Engine.Prefab(map + " " + t).AddComponent<LevelBuilderObject>();
                o.TypeName = t;
                o.Size = new Vector2Int(i == 1 ? 2 : 1, 1);
                o.Skins = new BrickSkins { Skins = Enumerable.Range(0, 12).Select(c => new BrickSkin { Name = "C" + c, Materials = new[] { new Material() } }).ToArray() };
                o.gameObject.AddComponent<Renderer>();
                o.gameObject.AddComponent<Block>();
                return new BrickPrefab { Name = t, Object = o };
            }).ToArray() };
            var info = new GameObject("Info");
            Text Label(string name) => new GameObject(name) { transform = { parent = info.transform } }.AddComponent<Text>();
            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("Panels").AddComponent<NApletManager>().Panels = new GameObject[0];
            new GameObject("Board", typeof(EditorBoardGenerator)).transform.position = new Vector3(-13, 0, -10);
            var cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" }.transform;
            new GameObject("Preview", typeof(Camera)) { transform = { parent = cam } }.GetComponent<Camera>().targetTexture = new RenderTexture(4, 2);
            var go = new GameObject("LevelBuilder");
            // The builder object stays inactive until every field below is filled, so the
            // component's start-up code sees the full setup.
            go.SetActive(false);
            var b = go.AddComponent<LevelBuilder>();
            b.Sets = new[] { Set("Normal"), Set("Neon"), Set("Winter") };
            b.BrickName = Label("Name");
            b.BrickHp = Label("Hp");
            b.BrickColor = Label("Color");
            b.Menu = new GameObject("Menu");
            new GameObject("Resume", typeof(Button)).transform.SetParent(b.Menu.transform);
            b.Menu.SetActive(false);
            b.EnableGM = new[] { new GameObject("Play UI") };
            go.SetActive(true);
        });
        SceneManager.LoadScene("Editor");
        Frames(2);
        return Object.FindObjectOfType<LevelBuilder>();
    }

    /// <summary>
    /// Holds an action for one frame and releases it for one, so two presses in a row count as two
    /// separate presses.
    /// </summary>
    private static void Press(string action, float value = 1)
    {
        var p = ReInput.players.GetPlayer(0);
        p.SetAction(action, value);
        Frames(1);
        p.SetAction(action, 0);
        Frames(1);
    }

    private static BrickPrefabSlot[] Slots() => Object.FindObjectsOfType<BrickPrefabSlot>();

    [Fact]
    public void PlacesRemovesPicksSavesAndPlays()
    {
        MapEditor.Slot = 2;
        var b = Editor("Edit");
        Assert.False(b.EnableGM[0].activeSelf);
        Press("AddHp");
        Press("Accept");
        // The selected brick under the cursor is itself a slot, so one placed brick makes two.
        Assert.Equal(2, Slots().Length);
        Press("NextBrick");
        Press("Accept");
        Assert.Equal(2, Slots().Length);
        Press("Cancel");
        Assert.Single(Slots());
        Press("Accept");
        // The placed brick is the slot that is not the cursor's own brick, and Edit then takes it
        // back as the selection.
        var placed = Slots().Single(s => s.Instance != b.SelectedBrick).Instance;
        Press("Edit");
        Assert.Same(placed, b.SelectedBrick);
        Press("UIVertical", -1);
        Press("ChangeSel");
        Press("AddHp");
        Press("Accept");
        b.SaveLevel();
        Engine.Step();
        SaveManager._load();

        var level = SaveManager.Get<Level>("Slot2");
        var brick = level.bricks.Single();
        // The test expects the Long type chosen by NextBrick, one row lower after UIVertical, hit
        // points raised once, and color raised once after ChangeSel switched what AddHp changes.
        Assert.Equal(("Long", 27, 19, 2, 1), (brick.type, brick.x, brick.y, brick.hp, brick.col));
        // Only the first four bytes of the stored image are compared with a fixed header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, level.image.Take(4));

        // Reopening in Play on the Winter map rebuilds slot 2 from the save using the Winter
        // prefabs and the saved color's skin.
        MapEditor.Map = "Winter";
        b = Editor("Play");
        var slot = Slots().Single();
        Assert.StartsWith("Winter", slot.Instance.name);
        Assert.Equal(new Vector2Int(27, 19), slot.Instance.Position);
        Assert.Equal(2, slot.GetComponentInChildren<Block>().Hp);
        Assert.Same(b.Set.Prefabs[1].Object.Skins.Skins[1].Materials, slot.Instance.GetComponent<Renderer>().sharedMaterials);
        Assert.False(b.enabled);
        Assert.False(b.BrickHp.transform.parent.gameObject.activeSelf);
        Assert.True(b.EnableGM[0].activeSelf);
    }

    [Fact]
    public void WrapsClampsAndMenu()
    {
        SaveManager.Set("Slot0", new Level("Normal", false, "", new byte[0]) { bricks = { new Brick(Vector2Int.zero, "Normal", 1, 0) } });
        MapEditor.Versus = true;
        var b = Editor("Create");
        Assert.Single(Slots());
        Press("RemoveHp");
        // Hit points wrap: one step down from 1 gives 10, and one step up from 10 gives 1.
        Assert.EndsWith(": 10", b.BrickHp.text);
        Press("AddHp");
        Assert.EndsWith(": 1", b.BrickHp.text);
        Press("ChangeSel");
        Press("RemoveHp");
        // Color wraps the same way over the twelve skins, so C0 down one gives C11.
        Assert.EndsWith(": C11", b.BrickColor.text);
        Press("PrevBrick");
        Assert.EndsWith(" Undestroyable", b.BrickName.text);
        // Going back from index 0 wraps to the undestroyable brick, which shows infinite hit
        // points, the color name White and its first skin.
        Assert.EndsWith(": \u221e", b.BrickHp.text);
        Assert.EndsWith(": White", b.BrickColor.text);
        Assert.Same(b.Set.Prefabs[2].Object.Skins.Skins[0].Materials, b.SelectedBrick.GetComponent<Renderer>().sharedMaterials);
        Press("AddHp");
        Press("NextBrick");
        b.CursorPosition = new Vector2Int(99, 99);
        Press("NextBrick");
        // A cursor set outside the board is clamped to 52, 31 when the brick changes, and the new
        // brick shows color C0.
        Assert.Equal(new Vector2Int(52, 31), b.CursorPosition);
        Assert.Equal("Selected brick: Normal Long", b.BrickName.text);
        Assert.EndsWith(": C0", b.BrickColor.text);
        Press("ChangeSel");
        Press("AddHp");
        Assert.EndsWith(": 2", b.BrickHp.text);
        Press("UIHorizontal");
        Assert.Equal(new Vector2Int(52, 31), b.CursorPosition);

        Press("Start");
        Assert.True(b.Menu.activeSelf);
        // Opening the menu selects its Resume button, and while it is open NextBrick leaves the
        // brick unchanged.
        Assert.Equal("Resume", EventSystem.current.currentSelectedGameObject.name);
        Press("NextBrick");
        Assert.EndsWith("Long", b.BrickName.text);
        Press("Start");
        Assert.False(b.Menu.activeSelf);
        Assert.Null(EventSystem.current.currentSelectedGameObject);

        Press("NextBrick");
        Press("Accept");
        Press("NextBrick");
        Press("Edit");
        Press("ChangeSel");
        Press("AddHp");
        Press("Accept");
        // An undestroyable brick that is picked up, given a color step and placed again keeps
        // color 0.
        Assert.Equal(0, Slots().Single(s => s.TypeName == "Undestroyable").Color);
    }
}
