/*
 * Covers three UI pieces: the auto grid's cell sizing in column and row mode, the controls label
 * that appends its button name, and Mode equality including null handling.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : EngineTest
{
    [Fact]
    public void GridDividesItsRect()
    {
        var grid = new GameObject("Grid").AddComponent<AutoGridLayout>();
        grid.rectTransform.rect = new Rect(0, 0, 300, 200);
        grid.spacing = new Vector2(10, 5);
        grid.padding = new RectOffset(4, 6, 2, 8);
        for (var i = 0; i < 7; i++) new GameObject("Cell").transform.SetParent(grid.transform);
        Stage.Set(grid, "m_IsColumn", true);
        Stage.Set(grid, "m_Column", 3);
        Engine.Step();
        // Columns: (300 − 4 − 6 − 2·10)/3 = 90 wide. Seven cells make three rows: (200 − 2 − 8 −
        // 2·5)/3 = 60 high.
        Assert.Equal(new Vector2(90, 60), grid.cellSize);
        Stage.Set(grid, "m_IsColumn", false);
        Stage.Set(grid, "m_Row", 0);
        grid.CalculateLayoutInputHorizontal();
        // With m_Row at 0, all seven cells share one row: (290 − 6·10)/7 wide and the full 190
        // high.
        Assert.Equal(new Vector2(230f / 7, 190), grid.cellSize);
    }

    [Fact]
    public void ControlsEditorAppendsItsButton()
    {
        var text = new GameObject("Fire", typeof(Text)).GetComponent<Text>();
        text.text = "Fire: ";
        text.gameObject.AddComponent<ControlsEditor>().ComputerButton = "Space";
        Engine.Step();
        Assert.Equal("Fire: Space", text.text);
    }

    [Fact]
    public void ModeEquality()
    {
        Mode M(Mode.Objective o = Mode.Objective.DestroyShapes) => new Mode(o) { players = 2 };
        Mode m = M(), o = M(), none = null;
        Assert.True(m == o && m == m && none == null);
        // A Mode built without players = 2 compares unequal, so players counts in equality along
        // with the objective.
        Assert.False(m != o || m == null || null == m || m == M(Mode.Objective.BeatPlayer) || m == new Mode(Mode.Objective.DestroyShapes));
        o.pong = true;
        Assert.True(m != o);
        o.pong = false;
        o.tutorial = true;
        Assert.True(m != o);
    }
}
