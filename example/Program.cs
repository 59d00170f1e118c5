using System;
using System.IO;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part for the scripts: starts the engine stand-in, loads "Stage1" and plays it,
/// a player launching, following the ball and catching power-ups, until the stage ends.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // The save file goes to the folder given as the first argument, or to a new temporary one.
        var dataPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Directory.CreateTempSubdirectory("brick-run-").FullName;
        Engine.RegisterScene("Stage1", () => Stage.Build());
        Engine.Start(dataPath);
        UnityEngine.Random.InitState(args.Length > 1 ? int.Parse(args[1]) : 3);

        GameManager.OnStateChanged += gm => Report("stage state: " + gm.currentState);
        GameManager.OnStageFinished += (gm, e) => Report("stage " + e.stage + " finished: " + (e.winned ? "won" : "lost"));
        Player.LiveLosed += p => Report("life lost, lives left: " + p.Lives);
        Player.OnEnergyChanged += p => Report("energy: " + p.CurrentEnergy + "/" + Player.MaxEnergy);
        Paddle.OnBallsLaunched += (p, balls) => Report(balls.Length + " ball(s) launched from " + p.name);
        Block.Hitted += (b, sender) => Report(b.name + " hit, hit points left: " + b.Hp);
        Block.Destroyed += (b, sender) => Report(b.name + " broken, bricks left: " + GameManager.ListOfBlocks.Count(e => !e.IsDestroyed));

        SceneManager.LoadScene("Stage1");
        var stage = Stage.Current;
        stage.PickedUp += (p, paddle) => Report("power-up " + p.GetType().Name + " picked up by " + paddle.name + ", effects now: "
            + string.Join(", ", GameManager.ListOfBalls.SelectMany(b => b.Effects.ToArray()).Concat(paddle.Effects.ToArray()).Select(e => e.GetType().Name)));
        var paddle = stage.Paddles[0];
        var controller = Rewired.ReInput.players.GetPlayer(0);
        var resting = false;
        for (var frame = 1; stage.Manager.currentState == GameState.Playing && frame < 200000; frame++)
        {
            // The player presses the action button twice a second and steers toward a falling
            // power-up, or else the ball, tilting the stick less as the paddle nears it; the first
            // ball is let go after the first brick breaks.
            controller.SetAction("Action", frame % 25 == 0 ? 1 : 0);
            var ball = GameManager.ListOfBalls.FirstOrDefault(b => b && b.transform.parent == null);
            var powerUp = GameManager.ListOfPowerUps.FirstOrDefault(p => p && p.transform.position.z < 0);
            var letGo = paddle.Player != null && paddle.Player.Lives == 3 && stage.Bricks.Any(b => !b);
            var target = powerUp ? powerUp.gameObject : ball && !letGo ? ball.gameObject : paddle.gameObject;
            controller.SetAction("Horizontal", Mathf.Clamp(target.transform.position.x - paddle.transform.position.x, -1f, 1f));
            stage.Step();
            var rests = paddle.GetComponentInChildren<Ball>();
            if (rests && !resting) Report("a ball rests on " + paddle.name);
            resting = rests;
        }
        Report("lives text: " + GameObject.Find("Lives P1").GetComponent<UnityEngine.UI.Text>().text);
        // The save is written one frame after it is asked for; it is read back from the file.
        Engine.Step();
        SaveManager._load();
        Report("read back from " + Path.Combine(dataPath, "data.sav") + ": unlockedStages = " + SaveManager.Get("unlockedStages", 0));
        return stage.Manager.currentState == GameState.Completed ? 0 : 1;
    }

    private static void Report(string line) => Console.WriteLine("[host] t=" + Time.time.ToString("F2") + " " + line);
}
