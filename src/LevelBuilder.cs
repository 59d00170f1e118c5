/*
 * Runs a grid level editor. Awake picks a brick set by map name, sizes the 54x40 board (32 rows in
 * dual-paddle modes) and spawns a held brick that follows the cursor. Start waits one frame, takes
 * the first Rewired player and loads the saved slot, spawning its placed bricks. In Place phase,
 * Update reads controller buttons to cycle bricks, hit points and colors, move the cursor, place,
 * remove or pick up bricks, and toggle the menu. SaveLevel renders a preview camera to a PNG and
 * stores it with the placed bricks under the slot key. Static events tell listeners when the
 * selection, cursor or phase changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Update reacts only in Place; any other value turns off all controls, the menu toggle included.
/// </summary>
public enum BuilderPhase { Place, Remove, SetupSlot }

public class LevelBuilder : MonoBehaviour
{
    public int SelectedBrickId => this._selectedBrickId;
    /// <summary>
    /// Type name of the prefab at the selected index, read by every undestroyable check.
    /// </summary>
    public String SelectedBrickType => _set.Prefabs[_selectedBrickId].Object.TypeName;
    public Vector2Int MapSize { get; private set; }
    public BrickSet[] Sets;
    /// <summary>
    /// Chosen in Awake from Sets by map name, so Sets needs at least three entries for Winter.
    /// </summary>
    [SerializeField]
    private BrickSet _set;

    [SerializeField]
    private bool _dualPaddle;

    /// <summary>
    /// These labels are rewritten on each selection change, and BrickHp's parent is hidden in Play
    /// mode.
    /// </summary>
    public Text BrickName;
    public Text BrickHp;
    public Text BrickColor;
    /// <summary>
    /// Hit points given to placed bricks, cycling through 1..10 via AddHp and RemoveHp.
    /// </summary>
    private int _selectedBrickHp = 1;
    public BrickSet Set => this._set;
    /// <summary>
    /// The setter fires CursorPositionChanged on every assignment, even when the value does not
    /// change.
    /// </summary>
    public Vector2Int CursorPosition
    {
        get => this._cursorPosition;
        set { this._cursorPosition = value; CursorPositionChanged?.Invoke(this); }
    }

    /// <summary>
    /// Null when no brick is held; the ! test uses Unity's destroyed-object check.
    /// </summary>
    public LevelBuilderObject SelectedBrick => !this._selectedBrick ? null : this._selectedBrick.Instance;

    public BuilderPhase Phase {
        get => this._phase;
        private set { this._phase = value; PhaseChanged?.Invoke(this); }
    }

    public bool DualPaddle => this._dualPaddle;

    /// <summary>
    /// These static events are shared by every LevelBuilder. They start with empty delegates, so
    /// they can be invoked without a null check, as SpawnBrick does.
    /// </summary>
    public static event Action<LevelBuilder> SelectedBrickChanged = delegate { };
    public static event Action<LevelBuilder> CursorPositionChanged = delegate { };
    public static event Action<LevelBuilder> PhaseChanged = delegate { };

    private BuilderPhase _phase                 = BuilderPhase.Place;
    private int          _selectedBrickId       = 0;
    /// <summary>
    /// Skin index from 0 to 11, shared across brick types; undestroyable bricks always get skin 0.
    /// </summary>
    private int          _selectedBrickColor    = 0;
    private Vector2Int   _cursorPosition        = Vector2Int.zero;

    /// <summary>
    /// The held brick that follows the cursor; it joins _bricks only when Accept places it.
    /// </summary>
    private BrickPrefabSlot _selectedBrick = null;
    private EditorBoardGenerator _board = null;

    /// <summary>
    /// Placed bricks, used for overlap tests and written out by SaveLevel.
    /// </summary>
    private List<BrickPrefabSlot> _bricks = new List<BrickPrefabSlot>();
    private Rewired.Player _controller;

    /// <summary>
    /// Advances the prefab index with wrap-around (with 5 prefabs, index 4 goes to 0) and refreshes
    /// the labels. The held brick is replaced only by the SpawnBrick call that Update makes after
    /// this.
    /// </summary>
    public void SelectNextBrick()
    {
        if ((this._selectedBrickId += 1) >= this._set.Prefabs.Length) { this._selectedBrickId = 0; }
        SelectedBrickChanged?.Invoke(this);
        CursorPositionChanged?.Invoke(this);
        BrickName.text = "Selected brick: " + _set.Prefabs[_selectedBrickId].Object.name.Replace("(Clone)", string.Empty);
        // Types containing undestroyable show infinite hit points and white, whatever hp and color
        // are stored.
        if (SelectedBrickType.ToLower().Contains("undestroyable"))
        {
            BrickHp.text = "Selected brick hit points: ∞";
            BrickColor.text = "Selected brick color: White";
        }
        else
        {
            BrickHp.text = "Selected brick hit points: " + _selectedBrickHp;
            BrickColor.text = "Selected brick color: " + _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Name;
        }
    }

    /// <summary>
    /// Mirror of SelectNextBrick: index 0 wraps to the last prefab.
    /// </summary>
    public void SelectPrevBrick()
    {
        if ((this._selectedBrickId -= 1) < 0) { this._selectedBrickId = this._set.Prefabs.Length - 1; }
        SelectedBrickChanged?.Invoke(this);
        CursorPositionChanged?.Invoke(this);
        BrickName.text = "Selected brick: " + _set.Prefabs[_selectedBrickId].Object.name.Replace("(Clone)", string.Empty);
        if (SelectedBrickType.ToLower().Contains("undestroyable"))
        {
            BrickHp.text = "Selected brick hit points: ∞";
            BrickColor.text = "Selected brick color: White";
        }
        else
        {
            BrickHp.text = "Selected brick hit points: " + _selectedBrickHp;
            BrickColor.text = "Selected brick color: " + _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Name;
        }
    }

    /// <summary>
    /// Cycles hp upward so 10 wraps to 1. The value changes even for undestroyable types; only the
    /// label differs.
    /// </summary>
    public void AddHp()
    {
        if ((this._selectedBrickHp += 1) > 10)
        {
            this._selectedBrickHp = 1;
        }
        if (!SelectedBrickType.ToLower().Contains("undestroyable"))
        {
            BrickHp.text = "Selected brick hit points: " + _selectedBrickHp;
        }
        else
        {
            BrickHp.text = "Selected brick hit points: ∞";
        }
    }

    /// <summary>
    /// Cycles hp downward so 1 wraps to 10.
    /// </summary>
    public void RemoveHp()
    {
        if ((this._selectedBrickHp -= 1) < 1)
        {
            this._selectedBrickHp = 10;
        }
        if (!SelectedBrickType.ToLower().Contains("undestroyable"))
        {
            BrickHp.text = "Selected brick hit points: " + _selectedBrickHp;
        }
        else
        {
            BrickHp.text = "Selected brick hit points: ∞";
        }
    }

    /// <summary>
    /// Cycles the color index so 11 wraps to 0 and repaints the held brick at once. Undestroyable
    /// types stay on skin 0 while the index still moves. Indexes up to 11 reach Skins, so each
    /// prefab needs at least 12 skins, and a held brick must exist.
    /// </summary>
    public void NextColor()
    {
        if ((this._selectedBrickColor += 1) > 11)
        {
            this._selectedBrickColor = 0;
        }
        this._selectedBrick.Instance.GetComponent<Renderer>().sharedMaterials = SelectedBrickType.ToLower().Contains("undestroyable") ? _set.Prefabs[_selectedBrickId].Object.Skins.Skins[0].Materials : _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Materials;
        if (!SelectedBrickType.ToLower().Contains("undestroyable"))
        {
            BrickColor.text = "Selected brick color: " + _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Name;
        }
        else
        {
            BrickColor.text = "Selected brick color: White";
        }
    }

    /// <summary>
    /// Cycles the color index downward so 0 wraps to 11, with the same repaint as NextColor.
    /// </summary>
    public void PrevColor()
    {
        if ((this._selectedBrickColor -= 1) < 0)
        {
            this._selectedBrickColor = 11;
        }
        this._selectedBrick.Instance.GetComponent<Renderer>().sharedMaterials = SelectedBrickType.ToLower().Contains("undestroyable") ? _set.Prefabs[_selectedBrickId].Object.Skins.Skins[0].Materials : _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Materials;
        if (!SelectedBrickType.ToLower().Contains("undestroyable"))
        {
            BrickColor.text = "Selected brick color: " + _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Name;
        }
        else
        {
            BrickColor.text = "Selected brick color: White";
        }
    }

    protected void Awake()
    {
        // Map names other than Normal, Neon and Winter leave the serialized _set unchanged.
        if (MapEditor.Map == "Normal")
            _set = Sets[0];
        if (MapEditor.Map == "Neon")
            _set = Sets[1];
        if (MapEditor.Map == "Winter")
            _set = Sets[2];
        // Edit modes hide the EnableGM objects and fill in the labels; Play mode hides the label
        // panel instead.
        if (MapEditor.EditMode != "Play")
        {
            foreach (GameObject go in EnableGM)
            {
                go.SetActive(false);
            }
            BrickName.text = "Selected brick: " + _set.Prefabs[_selectedBrickId].Object.name.Replace("(Clone)", string.Empty);
            BrickHp.text = "Selected brick hit points: " + _selectedBrickHp;
            BrickColor.text = "Selected brick color: " + _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Name;
            NApletManager.Instance.ShowPanel(null);
        }
        else
        {
            BrickHp.transform.parent.gameObject.SetActive(false);
        }
        this._board = GameObject.FindObjectOfType<EditorBoardGenerator>();
        // Board is 54 columns by 40 rows; dual paddle removes 8 rows, giving 54x32 and a starting
        // cursor of (27,16).
        var boardSize = new Vector2Int(54, 40);
        // Overrides the serialized _dualPaddle from the current MapEditor settings.
        this._dualPaddle = MapEditor.Versus || MapEditor.Mode == "Pong";
        if (this.DualPaddle) { boardSize.y -= 8; }
        this.CursorPosition = new Vector2Int(boardSize.x / 2, boardSize.y / 2);
        this.MapSize = boardSize;
        // Play mode spawns no held brick.
        if (MapEditor.EditMode != "Play")
            this.SpawnBrick();
        if (AchievementsManager.Instance)
        {
            AchievementsManager.Instance.UnlockAchievement(ref AchievementsManager.Instance.Builder);
            AchievementsManager.Instance.UnlockAchievementSteam("Builder");
        }
    }

    /// <summary>
    /// Waits one frame before reading Rewired players and loading. Until then _controller is null,
    /// so Update returns early.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        yield return null;
        this._controller = ReInput.players.Players[0];
        this.LoadLevel();
    }

    protected void Update()
    {
        if (this._controller == null) { return; }
        var phase = this.Phase;
        switch (phase)
        {
            case BuilderPhase.Place:
                // While the menu is open, only the Start toggle below is read.
                if (!Menu.activeSelf)
                {
                    // SpawnBrick swaps the held brick for the new type and reclamps the cursor to
                    // its size.
                    if (this._controller.GetButtonDown("NextBrick")) { this.SelectNextBrick(); this.SpawnBrick(); }
                    if (this._controller.GetButtonDown("PrevBrick")) { this.SelectPrevBrick(); this.SpawnBrick(); }
                    if (this._controller.GetButtonDown("AddHp"))
                    {
                        // CurrSel 0 edits hit points and 1 edits color; ChangeSel switches between
                        // them.
                        if (CurrSel == 0)
                            this.AddHp();
                        else
                            this.NextColor();
                    }
                    if (this._controller.GetButtonDown("RemoveHp"))
                    {
                        if (CurrSel == 0)
                            this.RemoveHp();
                        else
                            this.PrevColor();
                    }
                    // The axes are read as held buttons; _changePosition limits them to one cell
                    // per 0.1 s.
                    if (this._controller.GetNegativeButton("UIVertical")) { this._changePosition(Vector2Int.down); }
                    if (this._controller.GetButton("UIVertical")) { this._changePosition(Vector2Int.up); }
                    if (this._controller.GetNegativeButton("UIHorizontal")) { this._changePosition(Vector2Int.left); }
                    if (this._controller.GetButton("UIHorizontal")) { this._changePosition(Vector2Int.right); }

                    // Removes the first placed brick that overlaps the held brick's footprint at
                    // the cursor. GetButton fires each frame, so holding it keeps deleting as the
                    // cursor moves.
                    if (this._controller.GetButton("Cancel"))
                    {
                        var brick = this._bricks.FirstOrDefault(e =>
                            EditorBoardGenerator.IsIn(this.CursorPosition, this.SelectedBrick.Size, e.Instance.Position, e.Instance.Position + e.Instance.Size)
                        );
                        if (brick)
                        {
                            this._bricks.Remove(brick);
                            Destroy(brick.gameObject);
                        }
                    }

                    // Places the held brick only if its footprint overlaps no placed brick. It
                    // keeps its instance, takes the current hp and color (0 for undestroyable) and
                    // is added to _bricks.
                    if (this._controller.GetButton("Accept") && this._selectedBrick != null && !this._bricks.Any(e =>
                        EditorBoardGenerator.IsIn(this.CursorPosition, this.SelectedBrick.Size, e.Instance.Position, e.Instance.Position + e.Instance.Size)
                    ))
                    {
                        this._selectedBrick.Instance.Position = this.CursorPosition;
                        this._selectedBrick.GetComponentInChildren<Block>().Hp = this._selectedBrickHp;
                        this._selectedBrick.Color = this._selectedBrick.TypeName.ToLower().Contains("undestroyable") ? 0 : _selectedBrickColor;
                        this._bricks.Add(this._selectedBrick);
                        // Clearing the reference first stops SpawnBrick from destroying the brick
                        // just placed.
                        this._selectedBrick = null;
                        this.SpawnBrick();

                    }

                    // Picks up the placed brick under the cursor cell, using a point test rather
                    // than a footprint. The held brick is destroyed, the picked one becomes held,
                    // and the cursor jumps to its origin.
                    if (this._controller.GetButtonDown("Edit"))
                    {
                        var brick = this._bricks.FirstOrDefault(e =>
                            EditorBoardGenerator.IsIn(this.CursorPosition, e.Instance.Position, e.Instance.Position + e.Instance.Size)
                        );
                        if (brick)
                        {
                            Destroy(this._selectedBrick.gameObject);
                            this._selectedBrick = brick;
                            this._bricks.Remove(brick);
                            this.CursorPosition = brick.Instance.Position;
                            CursorPositionChanged?.Invoke(this);
                        }
                    }

                    // Toggles CurrSel between 0 and 1 and turns the active label yellow: hit
                    // points for 0, color for 1.
                    if (this._controller.GetButtonDown("ChangeSel"))
                    {
                        this.BrickHp.color = Color.white;
                        this.BrickColor.color = Color.yellow;
                        if ((CurrSel += 1) > 1)
                        {
                            CurrSel = 0;
                            this.BrickHp.color = Color.yellow;
                            this.BrickColor.color = Color.white;
                        }
                    }
                }

                // Start toggles the menu even while it is open. Opening selects its first
                // Selectable so UI navigation works, and closing clears the selection.
                if (this._controller.GetButtonDown("Start"))
                {
                    this.Menu.SetActive(!this.Menu.activeSelf);
                    if (this.Menu.activeSelf)
                    {
                        EventSystem.current.SetSelectedGameObject(this.Menu.GetComponentInChildren<Selectable>().gameObject);
                    }
                    else
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Needs a held brick. Its hierarchy moves to layer 12 during the capture and back afterwards,
    /// while the main camera's first child renders into its target texture for the preview.
    /// </summary>
    public void SaveLevel()
    {
        foreach (var child in this._selectedBrick.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = 12;
        }

        // Keeps the active render texture so it can be restored, since ReadPixels reads from
        // RenderTexture.active.
        var cache = RenderTexture.active;

        var cam = Camera.main.transform.GetChild(0).GetComponent<Camera>();
        RenderTexture.active = cam.targetTexture;
        cam.Render();

        var image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
        image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
        image.Apply();
        RenderTexture.active = cache;

        var bytes = image.EncodeToPNG();
        // Destroyed right after encoding to free the native texture.
        Destroy(image);

        // Only placed bricks are saved, not the held one; each records origin, type name, hp and
        // color.
        var level = new Level(MapEditor.Map, MapEditor.Versus, MapEditor.Mode, bytes)
        {
            bricks = this._bricks.Select(e => new Brick(e.Instance.Position, e.TypeName, e.GetComponentInChildren<Block>().Hp, e.Color)).ToList()
        };

        // The key is "Slot" followed by the slot value, e.g. Slot3, the same key LoadLevel reads.
        SaveManager.Set("Slot" + MapEditor.Slot, level);

        foreach (var child in this._selectedBrick.GetComponentsInChildren<Transform>(true))
        {
            // Resets to layer 0 rather than to each child's earlier layer.
            child.gameObject.layer = 0;
        }
    }

    /// <summary>
    /// Create mode ignores any saved data in the slot. Play mode turns this component off after
    /// spawning, so Update stops reading input.
    /// </summary>
    public void LoadLevel()
    {
        var lvl = SaveManager.Get<Level>("Slot" + MapEditor.Slot, null);
        if (lvl == null || MapEditor.EditMode == "Create")
            return;
        foreach (var brick in lvl.bricks)
        {
            SpawnBrick(brick);
        }
        if (MapEditor.EditMode == "Play")
        {
            this.enabled = false;
        }
    }

    private void SpawnBrick(Brick brick)
    {
        SpawnBrick(new Vector2Int(brick.x, brick.y), brick.type, brick.hp, brick.col);
    }

    /// <summary>
    /// Builds a placed brick straight into _bricks at a saved position. The prefab is found by Name
    /// matching the saved type, First throws if none matches, and the skin index col must exist.
    /// </summary>
    private void SpawnBrick(Vector2Int position, string type, int hp, int col)
    {
        var brick = new GameObject("Brick").AddComponent<BrickPrefabSlot>();
        brick.Set = this._set;
        brick.TypeName = type;
        brick.Instance.Position = position;
        this._updatePointer(brick);
        brick.Instance.Size = this._set.Prefabs.First(e => e.Name == brick.TypeName).Object.Size;
        brick.Instance.gameObject.GetComponent<Renderer>().sharedMaterials = this._set.Prefabs.First(e => e.Name == brick.TypeName).Object.Skins.Skins[col].Materials;
        brick.GetComponentInChildren<Block>().Hp = hp;
        brick.Color = col;
        this._bricks.Add(brick);
        // Also moves the held brick, if there is one, to the cursor.
        this._updatePointer();
        this.Phase = BuilderPhase.Place;
        // Safe to invoke without ?. because the event starts with an empty delegate.
        CursorPositionChanged(this);
    }

    /// <summary>
    /// Replaces the held brick with a new one of the selected type and color, then places it at the
    /// cursor.
    /// </summary>
    private void SpawnBrick()
    {
        if (this._selectedBrick) { Destroy(this._selectedBrick.gameObject); }
        this._selectedBrick = new GameObject("Brick").AddComponent<BrickPrefabSlot>();
        this._selectedBrick.Set = this._set;
        this._selectedBrick.TypeName = this._set.Prefabs[_selectedBrickId].Object.TypeName;
        this._selectedBrick.Instance.gameObject.GetComponent<Renderer>().sharedMaterials = SelectedBrickType.ToLower().Contains("undestroyable") ? _set.Prefabs[_selectedBrickId].Object.Skins.Skins[0].Materials : _set.Prefabs[_selectedBrickId].Object.Skins.Skins[_selectedBrickColor].Materials;
        // Clamps to the newly held brick's size.
        this._clampPosition();
        this._updatePointer();
        this.Phase = BuilderPhase.Place;
        CursorPositionChanged(this);

    }

    /// <summary>
    /// Time of the last cursor step, used for the 0.1 s repeat delay.
    /// </summary>
    private float lastPositionChange = 0;
    /// <summary>
    /// 0 while hit points are being edited, 1 while color is.
    /// </summary>
    private int CurrSel;

    /// <summary>
    /// Writes the backing field, then _clampPosition assigns through the property, so
    /// CursorPositionChanged fires once per step. E.g. with a 2-wide brick on 54 columns, moving
    /// right from x 52 gives 53, which clamps back to 52.
    /// </summary>
    private void _changePosition(Vector2Int delta)
    {
        if (Time.time > (this.lastPositionChange + 0.1f))
        {
            this.lastPositionChange = Time.time;
            this._cursorPosition += delta;
            this._clampPosition();
            this._updatePointer();
        }
    }

    /// <summary>
    /// Keeps the held brick fully on the board: x stays in 0..MapSize.x−W and y in 0..MapSize.y−H.
    /// With no held brick, the value is reassigned unclamped and only fires the event.
    /// </summary>
    private void _clampPosition()
    {
        if (!this._selectedBrick)
        {
            this.CursorPosition = this._cursorPosition;
            return;
        }
        var cpos = this._cursorPosition;
        cpos.x = Mathf.Clamp(cpos.x, 0                         , this.MapSize.x - this.SelectedBrick.W);
        cpos.y = Mathf.Clamp(cpos.y, 0                         , this.MapSize.y - this.SelectedBrick.H);
        this.CursorPosition = cpos;
    }

    /// <summary>
    /// Turns the cursor cell into world space, centring the held brick on its footprint. Cell i is
    /// centred 0.5·i units from the board origin, and rows map to Z. E.g. size (2,1) at (3,4) gives
    /// fsize (7,8), an offset of (1.75, 0, 2.0).
    /// </summary>
    private void _updatePointer()
    {
        var fsize = Vector2Int.one;
        if (this._selectedBrick) { fsize = this._selectedBrick.Instance.Size + this.CursorPosition * 2 - Vector2Int.one; }
        var realPos = new Vector3(fsize.x, 0, fsize.y) * 0.25f;
        if (this._selectedBrick) { this._selectedBrick.transform.position = this._board.transform.position + realPos; }
    }

    /// <summary>
    /// Same mapping for any brick, taken from its own Position rather than the cursor.
    /// </summary>
    private void _updatePointer(BrickPrefabSlot brick)
    {
        var fsize = brick.Instance.Size + brick.Instance.Position * 2 - Vector2Int.one;
        var realPos = new Vector3(fsize.x, 0, fsize.y) * 0.25f;
        if (brick) { brick.transform.position = this._board.transform.position + realPos; }
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Pause menu toggled by Start; while it is active, editing input is ignored.
    /// </summary>
    public GameObject Menu;
    /// <summary>
    /// Hidden in edit modes and left as they are in Play mode.
    /// </summary>
    public GameObject[] EnableGM;
}
