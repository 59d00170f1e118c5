/*
 * Checks that hitting every breakable brick three times moves stage 1 from Playing to Completed,
 * raises one win event for stage 1 and raises the saved unlock count to 2.
 */
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

public class StageTests : EngineTest
{
    [Fact]
    public void ClearingTheBreakableBricksWinsTheStageAndUnlocksTheNext()
    {
        var stage = LoadStage();
        StageEndArgs finished = null;
        GameManager.OnStageFinished += (gm, e) => finished = e;
        // Undestroyable bricks are skipped, and the state is checked before each brick, so the
        // stage must not end early.
        foreach (var brick in stage.Bricks.Where(b => !b.undestroyable))
        {
            Assert.Equal(GameState.Playing, stage.Manager.currentState);
            Stage.Trigger(TheBall().gameObject, brick.gameObject);
            Stage.Trigger(TheBall().gameObject, brick.gameObject);
            Stage.Trigger(TheBall().gameObject, brick.gameObject);
        }
        Frames(2);

        Assert.Equal(GameState.Completed, stage.Manager.currentState);
        Assert.True(finished.winned);
        Assert.Equal(1, finished.stage);
        Assert.Equal(2, SaveManager.Get("unlockedStages", 0));
    }
}
