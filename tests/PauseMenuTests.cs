/*
 * Checks the pause menu driven by the Start action. It stops time and selects a button, then
 * resumes, restarts or leaves the stage. It picks the versus button when versus is saved or set
 * for the editor, and stays closed in a tutorial or once the stage is over.
 */
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseMenuTests : EngineTest
{
    /// <summary>
    /// Presses Start for one frame and releases it for two, so each call toggles the menu once.
    /// </summary>
    private static void Start(Stage stage)
    {
        var p = ReInput.players.GetPlayer(0);
        p.SetAction("Start", 1);
        Frames(1, stage);
        p.SetAction("Start", 0);
        Frames(2, stage);
    }

    [Fact]
    public void StartPausesAndResumes()
    {
        var stage = LoadStage();
        var p = stage.Pause;
        Start(stage);
        Assert.Equal(0, Time.timeScale);
        Assert.True(p.pauseOn && p.pauseMenu.activeSelf && p.vspauseMenu.activeSelf);
        Assert.Same(p.StoreSelected, p.ES.currentSelectedGameObject);
        Start(stage);
        Assert.Equal(1, Time.timeScale);
        Assert.False(p.pauseOn || p.pauseMenu.activeSelf || p.vspauseMenu.activeSelf);
        Assert.Null(p.ES.currentSelectedGameObject);

        Start(stage);
        p.RestartStage();
        // Restarting builds a new stage and restores the time scale.
        Assert.NotSame(stage, Stage.Current);
        Assert.Equal(1, Time.timeScale);
        Time.timeScale = 0;
        Stage.Current.Pause.BackToMenu();
        Assert.EndsWith("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        // Going back to the main menu also restores time and leaves no stage manager.
        Assert.False(Stage.Current.Manager);
    }

    [Fact]
    public void VersusButtonTutorialAndEnd()
    {
        SaveManager.SetInt("Versus", 1);
        var stage = LoadStage();
        var p = stage.Pause;
        Start(stage);
        Assert.Same(p.StoreSelectedVS, p.ES.currentSelectedGameObject);
        Start(stage);

        SaveManager.SetInt("Versus", 0);
        MapEditor.Versus = true;
        MapEditor.EditMode = "Play";
        Start(stage);
        Assert.Same(p.StoreSelectedVS, p.ES.currentSelectedGameObject);
        Start(stage);

        p.isTutorial = true;
        Time.timeScale = 0;
        // In a tutorial, Start sets time back to 1 without showing the menu.
        Start(stage);
        Assert.Equal(1, Time.timeScale);
        Assert.False(p.pauseMenu.activeSelf);

        p.isTutorial = false;
        stage.Manager.currentState = GameState.Completed;
        Start(stage);
        Assert.False(p.pauseMenu.activeSelf);
    }
}
