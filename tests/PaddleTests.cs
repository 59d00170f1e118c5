/*
 * Checks paddle movement limits, the size and speed clamps, and that each player's controller
 * drives only its own paddle.
 */
using Core;
using Rewired;
using Xunit;

public class PaddleTests : EngineTest
{
    [Fact]
    public void MovesStayInPlayAreaAndSizeAndSpeedClamp()
    {
        var paddle = LoadStage().Paddles[0];
        paddle.MoveTo(1f);
        paddle.MoveTo(1f);
        paddle.MoveTo(1f);
        // MoveTo sets an absolute position, so repeating it stays at 1, while Move adds to the
        // position up to the edge at 11.2.
        Assert.Equal(1f, paddle.transform.position.x);
        for (var i = 0; i < 100; i++) paddle.Move(1f);
        Assert.Equal(11.2f, paddle.transform.position.x, 4);
        for (var i = 0; i < 100; i++) paddle.MoveTo(-20f);
        Assert.Equal(-11.2f, paddle.transform.position.x, 4);

        paddle.UnclampedSize = 5f;
        Assert.Equal(3f, paddle.Size);
        paddle.MoveTo(-20f);
        // A size of 3 narrows the reachable edge to 10.2.
        Assert.Equal(-10.2f, paddle.transform.position.x, 4);
        paddle.UnclampedSize -= 1f;
        // The unclamped value keeps 5, so lowering it by 1 still leaves size at the cap of 3; the
        // size floor is 1 and the speed floor is 10.
        Assert.Equal(3f, paddle.Size);
        paddle.UnclampedSize = -1f;
        Assert.Equal(1f, paddle.Size);

        paddle.UnclampedSpeed = 35f;
        paddle.UnclampedSpeed -= 5f;
        Assert.Equal(30f, paddle.UnclampedSpeed);
        Assert.Equal(30f, paddle.Speed);
        paddle.UnclampedSpeed = 1f;
        Assert.Equal(10f, paddle.Speed);
    }

    [Fact]
    public void ControllerOfEachPlayerMovesItsPaddleAndLaunchesTheBall()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        var p2 = ReInput.players.GetPlayer(1);
        p2.SetAction("Horizontal", -1);
        p2.SetAction("Action", 1);
        Frames(1, stage);
        Assert.Equal(0f, stage.Paddles[0].transform.position.x);
        // Player 2's input moves only the second paddle, by 0.4 in one frame, and its action
        // leaves player 1's ball in place.
        Assert.Equal(-0.4f, stage.Paddles[1].transform.position.x, 4);
        Assert.Equal(stage.Paddles[0].transform, TheBall().transform.parent);
        ReInput.players.GetPlayer(0).SetAction("Action", 1);
        Frames(1, stage);
        Assert.Null(TheBall().transform.parent);
    }
}
