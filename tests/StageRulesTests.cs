/*
 * Checks that a DestroyShapes stage finishes once and then ignores later events. After one hit on
 * brick 0 and three on brick 4 the state is Completed. Further hits, a bottom trigger and frames
 * leave the finish count at 1, lives at 3 and no balls, and the preset unlock count of 5 stays
 * unchanged.
 */
using Core;
using Xunit;

public class StageRulesTests : EngineTest
{
    [Fact]
    public void ShapesWonByCollectableAndLaterEventsChangeNothing()
    {
        SaveManager.Set("unlockedStages", 5);
        var stage = LoadStage(Mode.Objective.DestroyShapes);
        var ends = 0;
        GameManager.OnStageFinished += (gm, e) => ends++;
        var ball = TheBall().gameObject;
        Stage.Trigger(ball, stage.Bricks[0].gameObject);
        for (var i = 0; i < 3; i++)
        {
            Assert.Equal(GameState.Playing, stage.Manager.currentState);
            Stage.Trigger(ball, stage.Bricks[4].gameObject);
        }
        Assert.Equal(GameState.Completed, stage.Manager.currentState);
        Assert.Equal(5, SaveManager.Get("unlockedStages", 0));

        Stage.Trigger(ball, stage.Bricks[1].gameObject);
        Stage.Trigger(ball, stage.Bottoms[0]);
        Frames(2, stage);
        Assert.Equal(1, ends);
        Assert.Equal(3, stage.Paddles[0].Player.Lives);
        Assert.Empty(GameManager.ListOfBalls);
        Assert.Equal(GameState.Completed, stage.Manager.currentState);
    }
}
