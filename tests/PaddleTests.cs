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
        Assert.Equal(1f, paddle.transform.position.x);
        for (var i = 0; i < 100; i++) paddle.Move(1f);
        Assert.Equal(11.2f, paddle.transform.position.x, 4);
        for (var i = 0; i < 100; i++) paddle.MoveTo(-20f);
        Assert.Equal(-11.2f, paddle.transform.position.x, 4);

        paddle.UnclampedSize = 5f;
        Assert.Equal(3f, paddle.Size);
        paddle.MoveTo(-20f);
        Assert.Equal(-10.2f, paddle.transform.position.x, 4);
        paddle.UnclampedSize -= 1f;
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
}
