using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean engine with a save folder of its own, as a fresh start of the game.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "brick-tests", Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Engine.Reset();
        Engine.Start(DataPath);
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataPath, true);
    }

    /// Loads "Stage1" as the example builds it and runs its first frame.
    protected static Stage LoadStage(Core.Mode.Objective objective = Core.Mode.Objective.DestroyBricks, byte players = 1)
    {
        Engine.RegisterScene("Stage1", () => Stage.Build(objective, players));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Stage1");
        Stage.Current.Step();
        return Stage.Current;
    }

    protected static void Frames(int count, Stage stage = null)
    {
        for (var i = 0; i < count; i++)
        {
            if (stage != null) stage.Step();
            else Engine.Step();
        }
    }

    /// Brings the power-up registered under PowerUps/path onto the paddle.
    protected static void PickUp(string path, Paddle paddle) =>
        Stage.Trigger(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("PowerUps/" + path)), paddle.gameObject);

    /// The ball in play, or the one resting on a paddle.
    protected static Ball TheBall() => GameManager.ListOfBalls.Single(b => b);
}
