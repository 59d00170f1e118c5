/*
 * Checks hit feedback and timed effects: components on hit objects shake the camera, flash the
 * screen, emit particles and play sounds, then everything settles back after enough frames. The
 * second test covers a puff that removes itself after its lifetime and music whose pitch tracks
 * the time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FeedbackTests : EngineTest
{
    [Fact]
    public void HitShakesFlashesEmitsAndPlaysRisingPitch()
    {
        var stage = LoadStage();
        var camera = new GameObject("Camera", typeof(ScreenShaker)).transform;
        camera.position = new Vector3(1, 30, 20);
        var flash = new GameObject("Flash", typeof(Image), typeof(ScreenFlash)).GetComponent<Image>();
        var brick = new GameObject("Brick", typeof(Collider), typeof(ScreenShakerNotifier), typeof(ScreenFlashNotifier), typeof(EmitParticlesOnHit));
        var simple = new GameObject("Simple", typeof(Collider), typeof(PlaySoundOnHit_Simple)).GetComponent<PlaySoundOnHit_Simple>();
        simple.Sound = new[] { Stage.Clip("A"), Stage.Clip("B") };
        var pitched = new GameObject[2];
        for (var i = 0; i < 2; i++)
        {
            pitched[i] = new GameObject("Pitch", typeof(Collider), typeof(PlaySoundOnHit_Pitch));
            pitched[i].GetComponent<PlaySoundOnHit_Pitch>().Sound = Stage.Clip("P");
        }
        stage.Paddles[0].TriggerAction();
        // Thirty frames run first, so the flash starts from zero alpha.
        Frames(30);
        Assert.Equal(0f, flash.color.a);
        var ball = TheBall().gameObject;

        Stage.Hit(ball, brick);
        Stage.Hit(ball, simple.gameObject);
        Stage.Hit(ball, pitched[0]);
        Stage.Hit(ball, pitched[1]);
        Frames(1);
        // The shake moves the camera on z while leaving its height at 30.
        Assert.True(camera.position.z > 20.1f);
        Assert.Equal(30f, camera.position.y);
        Assert.Equal(0.96f, flash.color.a, 3);
        Assert.Equal(30, brick.GetComponent<ParticleSystem>().emitted);
        Assert.Contains(simple.GetComponent<AudioSource>().lastPlayed, simple.Sound);
        var source = pitched[1].GetComponent<AudioSource>();
        // Pitch rises with repeated hits: after one hit on each pitched object, the second plays
        // at 1.1.
        Assert.Equal(1.1f, source.pitch, 3);
        Assert.Equal("P", source.lastPlayed.name);
        for (var i = 0; i < 5; i++)
        {
            Stage.Hit(ball, pitched[1]);
        }
        // Five more hits bring the pitch back to 1 instead of letting it keep climbing.
        Assert.Equal(1f, source.pitch);

        // 150 frames return the camera to its start position and clear the flash.
        Frames(150);
        Assert.Equal(1f, camera.position.x, 2);
        Assert.Equal(20f, camera.position.z, 2);
        Assert.Equal(0f, flash.color.a);
    }

    [Fact]
    public void PuffGoesAfterItsTimeAndMusicPitchFollowsTimeScale()
    {
        var stage = LoadStage();
        var music = new GameObject("Music", typeof(PlayMusic));
        music.GetComponent<PlayMusic>().BackgroundMusic = Stage.Clip("Theme");
        stage.Paddles[0].TriggerAction();
        Stage.Hit(TheBall().gameObject, stage.Bricks[0].gameObject);
        var puff = GameObject.Find("Puff(Clone)");
        Frames(49);
        Assert.True(puff);
        // The puff still exists after 49 frames and is destroyed by frame 52.
        Frames(3);
        Assert.False(puff);

        var audio = music.GetComponent<AudioSource>();
        Assert.True(audio.isPlaying && audio.loop);
        Assert.Equal("Theme", audio.clip.name);
        Time.timeScale = 0.5f;
        Frames(1);
        Assert.Equal(0.5f, audio.pitch);
    }
}
