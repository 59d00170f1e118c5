/*
 * Exercises brick hit points, the Hitted and Destroyed events, bricks that ignore hits and
 * triggers, and delayed removal of a destroyed brick. Also covers a brick whose hit points follow
 * its material name, and the disabling of a child collider when its brick is hit.
 */
using UnityEngine;
using Xunit;

public class BrickTests : EngineTest
{
    [Fact]
    public void HitsCostHpAndDestroyedIsRaisedOnce()
    {
        var stage = LoadStage();
        var ball = TheBall().gameObject;
        int hits = 0, destroyed = 0;
        Block.Hitted += (b, s) => hits++;
        Block.Destroyed += (b, s) => destroyed++;
        var collectable = stage.Bricks[4];
        // Bricks[4] starts at 3 hp and loses one per hit. The third hit destroys it, raising
        // Hitted three times and Destroyed once.
        for (var i = 3; i > 0; i--)
        {
            Assert.Equal(i, collectable.Hp);
            Stage.Hit(ball, collectable.gameObject);
        }
        Assert.True(collectable.IsDestroyed);
        Assert.Equal(3, hits);
        Assert.Equal(1, destroyed);

        // Neither a hit nor a trigger changes Bricks[5]: it stays at 1 hp and raises no event.
        Stage.Hit(ball, stage.Bricks[5].gameObject);
        Stage.Trigger(ball, stage.Bricks[5].gameObject);
        Assert.Equal(1, stage.Bricks[5].Hp);
        Assert.Equal(3, hits);
        Assert.Equal(1, destroyed);

        // A trigger on Bricks[0] raises Destroyed even though its Hp still reads 1.
        Stage.Trigger(ball, stage.Bricks[0].gameObject);
        Assert.Equal(1, stage.Bricks[0].Hp);
        Assert.Equal(2, destroyed);

        stage.Paddles[0].TriggerAction();
        // With the ball launched from z 1.5, one frame must neither raise Destroyed again nor
        // reverse its forward motion.
        ball.transform.position = new Vector3(0, 0, 1.5f);
        Frames(1, stage);
        Assert.Equal(2, destroyed);
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 0);
        // Fifteen more frames are enough for the destroyed brick's object to be gone and out of
        // ListOfBlocks.
        Frames(15, stage);
        Assert.False(collectable);
        Assert.DoesNotContain(collectable, GameManager.ListOfBlocks);

        var go = new GameObject("Col31 brick");
        // Kept inactive until the renderer and Col31 material are in place; after activation and
        // one frame the brick reports 3 hp.
        go.SetActive(false);
        go.AddComponent<Renderer>().sharedMaterial = new Material { name = "Col31" };
        var col31 = go.AddComponent<Block>();
        go.SetActive(true);
        Frames(1);
        Assert.Equal(3, col31.Hp);

        // A collider parented under Bricks[1] is expected to be disabled once that brick is hit.
        var part = new GameObject("Part", typeof(Collider)).GetComponent<Collider>();
        part.transform.SetParent(stage.Bricks[1].transform);
        Stage.Hit(ball, stage.Bricks[1].gameObject);
        Assert.False(part.enabled);
    }
}
