using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;

/// Represents a paddle. This can be a player's paddle or an AI paddle.
public class Paddle : MonoBehaviour
{
    [Header("Movement")]

    [SerializeField]
    private float speed = 3f;

    [SerializeField]
    private float minSpeed = 10f;

    [SerializeField]
    private float maxSpeed = 32f;

    [SerializeField]
    private float playAreaWidth = 13.2f;

    public int playerIndex { get; set; }

    [Header("Size")]

    [SerializeField]
    private float minSize = 1f;

    [SerializeField]
    private float maxSize = 3f;

    private float _unclampedSize;

    private float _size = 2f;

    private float _unclampedSpeed;

    private readonly List<Weapon> weapons = new List<Weapon>();

	public Transform BallPosition;
    public GameObject GlueEffect;
    public GameObject RocketEffect;
    public GameObject BlasterEffect;
    public GameObject ForceFieldEffect;
    public GameObject Barrier { get; set; }
    public GameObject rocket;
    public int glues = 0;
    public int barriers = 0;
    public Animator animChild;
    private GameManager gm;

    /// How far the paddle may move from the center to either side.
    private float moveRange => playAreaWidth - transform.localScale.x;

    /// Represents the collection of effect objects that have been applied to the paddle.
    public EffectManager Effects { get; private set; }

    /// The player that this paddle belongs to.
    public Player Player { get; set; }

    /// The unclamped value used to set the speed of the paddle.
    public float UnclampedSpeed
    {
        get => _unclampedSpeed;
        set
        {
            // The raw value is kept so the next change builds on it rather than on the clamped
            // Speed. For example, raw 35 gives Speed 32, and a later raw 25 gives 25.
            _unclampedSpeed = value;
            Speed = value;
        }
    }

    /// The actual speed value of the paddle.
    public float Speed
    {
        get => speed;
        set => speed = Mathf.Clamp(value, minSpeed, maxSpeed);
    }

    /// The unclamped value used to set the size of paddle.
    public float UnclampedSize
    {
        get => _unclampedSize;
        set
        {
            _unclampedSize = value;
            Size = value;
        }
    }

    /// The actual size value of the paddle.
    public float Size
    {
        get => _size;
        set
        {
            _size = Mathf.Clamp(value, minSize, maxSize);
            // x is the size and z is half of it, so size 2 gives scale (2, 1, 1). moveRange reads
            // scale.x, so resizing also changes the clamp range.
            transform.localScale = new Vector3(_size, 1f, _size / 2f);
        }
    }

    /// Raised when balls are launched from a paddle.
    public static event Action<Paddle, Ball[]> OnBallsLaunched = delegate { };

    /// Sets the initial size and speed to the values set via the editor.
    protected void Awake()
    {
        // The starting size comes from the scene scale, which overrides the 2f default.
        _unclampedSize = _size = transform.localScale.x;
        _unclampedSpeed = speed;

        Effects = new EffectManager();
    }

    private void Start()
    {
        gm = GameManager.Instance;
        // playerIndex must be set before Start, because registration uses it.
        gm.Game.Players[playerIndex].Add(this);
    }

    /// Updates the effects that are currently applied to the paddle.
    protected void Update()
    {
        Effects.Update();
    }
	
	protected void OnEnable() {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps one handler and skips
        // resets while disabled.
        Player.LiveLosed += OnPlayerLiveLosed;
    }

    protected void OnDisable() {
        Player.LiveLosed -= OnPlayerLiveLosed;
    }

    private void OnPlayerLiveLosed(Player player) {
        ResetAll(); 
    }

    /// Adds a weapon object to the paddle.
    public void AddWeapon(Weapon weapon)
    {
        weapons.Add(weapon);
    }

    /// Removes a weapon object from the paddle.
    public void RemoveWeapon(Weapon weapon)
    {
        weapons.Remove(weapon);
    }

    /// Resets the position of the paddle to the center.
    public void ResetPosition()
    {
        var pos = transform.position;
        pos.x = 0;
        transform.position = pos;
    }

    /// Moves the paddle in the specified direction.
    public void Move(float direction)
    {
        transform.position += Vector3.right * direction * Speed * Time.deltaTime;
        ClampPosition();
    }

    /// Moves the paddle to the specified target position over time.
    public void MoveTo(float target)
    {
        var pos = transform.position;
        // MoveTowards never overshoots the target, so the paddle stops exactly on it.
        pos.x = Mathf.MoveTowards(pos.x, target, Speed * Time.deltaTime);
        transform.position = pos;
        ClampPosition();
    }

    /// Restricts the paddle's movement within the preset moving limits.
    private void ClampPosition()
    {
        var pos = transform.position;
        // With playAreaWidth 13.2 and scale.x 2, x stays within ±11.2. Wider paddles get less
        // room.
        pos.x = Mathf.Clamp(transform.position.x, -moveRange, moveRange);
        transform.position = pos;
    }

    /// [For player's paddle] Triggers the set action on pressing the appropriate keys. Launches the ball or shoots
    /// the paddled weapon.
    public void TriggerAction()
    {
        // Order of precedence: balls held on the paddle are launched first. Otherwise crazy mode
        // starts if energy is full and the game is playing. Otherwise every weapon fires.
        if (GetComponentInChildren<Ball>())
        {
            LaunchBalls();
        }
        else if((Player.energyFull) && gm.currentState == GameState.Playing )
        {
			foreach (var ball in GameManager.ListOfBalls)
            {
                // This return leaves the whole method, so the barrier loop below is skipped too.
                if (ball.particlesCrazy.activeSelf)
                {
                    return;
                }
                // Energy, the crazy flag and the achievement are handled inside the per-ball loop.
                // With an empty ball list none of them change, but the barrier loop still runs.
                Player.CurrentEnergy = 0;
                Player.AddEnergy();
                Player.crazy = true;
                if(gm.Game.Mode.objective != Mode.Objective.BeatPlayer)
                {
                    AchievementsManager.Instance.UnlockAchievement(ref AchievementsManager.Instance.Crazy);
                    AchievementsManager.Instance.UnlockAchievementSteam("Crazy");
                }
                new Core.Effects.CrazyBallEffect(ball, Player).Enable();
            }
            foreach (var paddle in Player.Paddles)
            {
                new Core.Effects.BarrierEffect(paddle).Enable();
            }
        }
        else
        {
            // Walking backwards keeps the indices valid if Shoot removes the weapon from this
            // list.
            for (var i = weapons.Count - 1; i >= 0; i--)
            {
                weapons[i].Shoot();
            }
        }
    }

    /// Resets the position of the paddle to the center and removes all effects and weapons attached with it.
    public void ResetAll()
    {
        ResetPosition();
        // A snapshot is iterated because Disable may remove items from the live collection.
        foreach (var weapon in weapons.ToArray())
        {
            weapon.Disable();
        }
        foreach (var effect in Effects.ToArray())
        {
            effect.Disable();
        }
    }

    /// Just launches the ball.
    private void LaunchBalls()
    {
        var balls = GetComponentsInChildren<Ball>();
        // Walking backwards keeps the indices valid if Launch detaches a ball from this paddle.
        for (var i = balls.Length - 1; i >= 0; i--)
        {
            balls[i].Launch();
        }

        // Listeners receive only the balls that were children when the launch began.
        OnBallsLaunched(this, balls);
    }
	
	private void OnCollisionEnter(Collision col)
    {
        foreach(ContactPoint c in col.contacts)
        {    
            // Offset of the contact from the paddle centre, positive to the right. A hit 0.5 right
            // of centre pushes the other body with x force 100.
            float impactOffset = c.point.x - transform.position.x;
            if(c.otherCollider.GetComponent<Rigidbody>()!=null)
            {
                c.otherCollider.GetComponent<Rigidbody>().AddForce(200*impactOffset, 0, 0);
            }
            // The animator trigger fires once per contact point, not once per collision.
            animChild.SetTrigger("Hit");
        }

    }
}
