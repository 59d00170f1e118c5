using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;

public enum GameState
{
    Playing,
    Completed,
    Failed
}

/// <summary>
/// Joins the stage together: players, paddles and resting balls, and the stage's end when it is
/// won or lost.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static List<Ball> ListOfBalls = new List<Ball>();
    public static List<Block> ListOfBlocks = new List<Block>();
    public static List<PowerUpBase> ListOfPowerUps = new List<PowerUpBase>();

    public static event Action<GameManager, StageEndArgs> OnStageFinished = delegate { };
    public static event Action<GameManager> OnStateChanged = delegate { };

    public Mode.Objective objective;
    public bool pong;
    public byte players = 1;
    public int stage = 1;
    public int lives = 3;
    public GameObject ballPrefab;
    public Paddle[] paddles;
    public GameObject[] barriers;
    public AudioClip powerupSound;
    /// <summary>
    /// Save key UnlockedLevelsManager reads.
    /// </summary>
    public string unlockStagesName = "unlockedStages";

    private AudioSource audio;
    private GameState state;

    public Game Game { get; private set; }
    public Mode Mode { get; private set; }

    public GameState currentState
    {
        get => state;
        set
        {
            state = value;
            OnStateChanged(this);
        }
    }

    private void Awake()
    {
        Instance = this;
        audio = GetComponent<AudioSource>();
        Mode = new Mode(objective) { players = players, pong = pong };
        Game = new Game(Mode, lives);
        // Paddle.Start registers with its player, so index and barrier must be set before it.
        for (int i = 0; i < paddles.Length; i++)
        {
            paddles[i].playerIndex = i < players ? i : 0;
            paddles[i].Barrier = barriers[i];
            barriers[i].SetActive(false);
        }
    }

    private void OnEnable()
    {
        Ball.Destroyed += OnBallDestroyed;
        Block.Destroyed += OnBlockDestroyed;
    }

    private void OnDisable()
    {
        Ball.Destroyed -= OnBallDestroyed;
        Block.Destroyed -= OnBlockDestroyed;
    }

    private void Start()
    {
        RestBall(paddles[0]);
        currentState = GameState.Playing;
    }

    public void PlayPowerupSound()
    {
        audio.PlayOneShot(powerupSound);
    }

    /// <summary>
    /// The ball is the paddle's child, so Ball.Start holds it there until Launch.
    /// </summary>
    private void RestBall(Paddle paddle)
    {
        Instantiate(ballPrefab, paddle.BallPosition.position, Quaternion.identity, paddle.transform);
    }

    private void OnBallDestroyed(Ball ball)
    {
        // Destroy takes effect only at frame end, so the lost ball is taken out of the list here;
        // two balls lost in one frame then still cost a life.
        ListOfBalls.Remove(ball);
        if (currentState != GameState.Playing || ListOfBalls.Count > 0) return;
        var player = Game.Players[Game.Players.Count > 1 ? ball.loser : 0];
        player.LoseLife();
        if (player.Lives > 0)
        {
            RestBall(player.Paddles[0]);
        }
        else
        {
            // In versus the other player has won.
            EndStage(Mode.objective == Mode.Objective.BeatPlayer);
        }
    }

    private void OnBlockDestroyed(Block block, object sender)
    {
        if (currentState != GameState.Playing) return;
        // Unbreakable bricks count as destroyed from their Start.
        if (Mode.objective == Mode.Objective.DestroyBricks && ListOfBlocks.All(b => b.IsDestroyed)
            || Mode.objective == Mode.Objective.DestroyShapes && ListOfBlocks.OfType<Collectable>().All(b => b.IsDestroyed))
        {
            EndStage(true);
        }
    }

    private void EndStage(bool won)
    {
        currentState = won ? GameState.Completed : GameState.Failed;
        if (won)
        {
            SaveManager.Set(unlockStagesName, Mathf.Max(SaveManager.Get(unlockStagesName, 0), stage + 1));
        }
        OnStageFinished(this, new StageEndArgs(Mode, stage, won));
        if (AchievementsManager.Instance) AchievementsManager.Instance.SaveAchievements();
    }
}
