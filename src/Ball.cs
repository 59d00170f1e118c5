/*
 * Drives one ball: it keeps the ball's speed constant, pins it to a paddle while held, and reacts
 * to blocks, paddles, walls, shapes and the two bottom goals. Awake and OnDestroy keep
 * GameManager.ListOfBalls in step with the balls that exist. Start applies the saved ball type,
 * and FixedUpdate either pins a parented ball or renormalizes a free one. Collisions record the
 * last paddle for energy and launch direction, and reaching a bottom sets loser and raises
 * Destroyed. Launch detaches a held ball.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

[RequireComponent(typeof(AudioSource))]
public class Ball : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Static event raised when a ball reaches a bottom goal; the empty delegate lets it be invoked
    /// with no subscribers.
    /// </summary>
    public static event Action<Ball> Destroyed = delegate { };
    public EffectManager Effects { get; private set; }

    public GameManager gm { get; set; }
    public float speed;
    public GameObject particlesNormal, particlesBig, particlesFast, particlesUltra, particlesCrazy;
    public AudioClip SoundHitWall, SoundHitBrick, SoundHitBrickBounce, undestroyable, shape;
    public AudioClip[] glaive1;

    /// <summary>
    /// The paddle that last touched or held the ball; it is credited with energy on block hits, and
    /// BlastField reads it to pick the release direction.
    /// </summary>
    public Paddle LastPaddle { get; private set; }
    public bool timeEnded = false;
    private AudioSource audio;
    private Rigidbody rigidBody;
    /// <summary>
    /// Velocity stored after the previous collision; OnCollisionEnter compares against it and
    /// Launch reuses it.
    /// </summary>
    private Vector3 reflect;
    /// <summary>
    /// Set just before Destroyed is raised: 0 for Bottom, 1 for Bottom2.
    /// </summary>
    public int loser;
    #endregion


    #region Awake
    private void Awake()
    {
        // Added here and removed in OnDestroy, so a destroyed ball leaves the list.
        GameManager.ListOfBalls.Add(this);
        Effects = new EffectManager();
    }
    #endregion
    #region Start
    private void Start()
    {
        audio = GetComponent<AudioSource>();
        rigidBody = GetComponent<Rigidbody>();
        gm = GameManager.Instance;

        int ballType = SaveManager.Get("BallType", 0);
        // Outside versus mode, a nonzero saved type is reset to 0 for later balls, but this ball
        // still uses the value read above.
        if (SaveManager.Get("Versus", 0) != 1 && ballType != 0) SaveManager.Set("BallType", 0);
        if (ballType != 0)
        {
            // Type 1 shows the fast particles, and type 2 scales the ball to 1.2 and shows the big
            // particles. Type 0 and any other value leave the particle objects as they are.
            switch (ballType)
            {
                case 1:
                    {
                        ChangeParticle(1);
                        break;
                    }
                case 2:
                    {
                        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        ChangeParticle(0);
                        break;
                    }
            }
        }


        // A ball that starts as a child, such as one held by a paddle, takes that paddle as
        // LastPaddle and stays still.
        if (transform.parent != null)
        {
            if (!LastPaddle)
            {
                LastPaddle = GetComponentInParent<Paddle>();
            }
            rigidBody.velocity = Vector3.zero;
        }
    }
    #endregion

    #region OnDestroy

    private void OnDestroy()
    {
        GameManager.ListOfBalls.Remove(this);
    }

    #endregion

    #region Update

    private void Update()
    {

        Effects.Update();
    }

    #endregion

    #region FixedUpdate

    protected void FixedUpdate()
    {
        // While parented, the ball is held: its velocity is zeroed every physics step, so it moves
        // only with its parent.
        if (transform.parent != null)
        {
            if (!LastPaddle)
            {
                LastPaddle = GetComponentInParent<Paddle>();
            }

            rigidBody.velocity = Vector3.zero;
        }
        else
        {
            // Resets the magnitude to speed every step, so bounces don't change the ball's pace; a
            // zero velocity stays zero. The small downward force is applied after the reset and is
            // trimmed again on the next step.
            rigidBody.velocity = rigidBody.velocity.normalized * speed;
            rigidBody.AddForce(Vector3.up * -0.01f);
        }
    }

    #endregion

    #region ChangeParticle

    /// <summary>
    /// Shows exactly one trail: 0 is big, 1 fast, 2 ultra, 3 crazy, and any other number normal.
    /// BlastField skips capture for a ball whose crazy trail is active.
    /// </summary>
    public void ChangeParticle(int number)
    {
        ClearParticles();
        switch (number)
        {
            case 0:
                {
                    particlesBig.SetActive(true);
                    break;
                }
            case 1:
                {
                    particlesFast.SetActive(true);
                    break;
                }
            case 2:
                {
                    particlesUltra.SetActive(true);
                    break;
                }
            case 3:
                {
                    particlesCrazy.SetActive(true);
                    break;
                }
            default:
                {
                    particlesNormal.SetActive(true);
                    break;
                }
        }
    }

    #endregion

    #region ClearParticles

    public void ClearParticles()
    {
        particlesNormal.SetActive(false);
        particlesBig.SetActive(false);
        particlesFast.SetActive(false);
        particlesUltra.SetActive(false);
        particlesCrazy.SetActive(false);
    }

    #endregion
    #region OnTriggerEnter
    private void OnTriggerEnter(Collider other)
    {
        // A trigger block is destroyed by the ball passing through it rather than damaged.
        Block blockScript = other.gameObject.GetComponent<Block>();
        if (blockScript)
        {
            blockScript.Destroy(gameObject);
        }

        // Unity's Destroy takes effect after the current frame, so Destroyed handlers still
        // receive a live ball and can read loser.
        if (other.gameObject.name == "Bottom")
        {
            loser = 0;
            Destroy(gameObject);
            Destroyed(this);
        }
        if (other.gameObject.name == "Bottom2")
        {
            loser = 1;
            Destroy(gameObject);
            Destroyed(this);
        }
        if (other.gameObject.CompareTag("Shape"))
        {
            audio.PlayOneShot(shape);
        }
        if (other.gameObject.CompareTag("Wall"))
        {
            // The wall sound on this path also requires an assigned clip and an active GameObject.
            if (SoundHitWall != null && audio.gameObject.activeInHierarchy)
            {
                audio.PlayOneShot(SoundHitWall);
            }
        }
    }
    #endregion

    private void OnCollisionEnter(Collision other)
    {
        Paddle paddle = null;
        if (other.rigidbody)
            paddle = other.rigidbody.GetComponent<Paddle>();

        // Detects a straight back-and-forth bounce. devAngle is the reverse of the previous
        // velocity, and if the current heading is within 4 degrees of it, the ball is turned 7 to
        // 19 degrees either way around the vertical axis. For example, a previous (0,0,1) gives
        // 90+180=270 and a current (0,0,-1) gives -90; DeltaAngle is 0, so the ball is rotated.
        var devAngle = Mathf.Atan2(reflect.z, reflect.x) * Mathf.Rad2Deg + 180;
        var currAngle = Mathf.Atan2(rigidBody.velocity.z, rigidBody.velocity.x) * Mathf.Rad2Deg;
        if (Mathf.Abs(Mathf.DeltaAngle(devAngle, currAngle)) < 4)
        {
            int angle = UnityEngine.Random.Range(7, 20);
            if (UnityEngine.Random.Range(0, 2) == 1) angle *= -1;
            rigidBody.velocity = Quaternion.Euler(0, angle, 0) * rigidBody.velocity;
        }
        // Stored after the turn, so the next collision compares against the corrected heading.
        reflect = rigidBody.velocity;

        Block block = other.gameObject.GetComponent<Block>();
        if (block)
        {
            // Energy goes to the last paddle's player, when there is one, for every block hit,
            // undestroyable blocks included.
            if (LastPaddle) LastPaddle.Player.AddEnergy();
            if (block.undestroyable)
            {
                audio.PlayOneShot(undestroyable);
            }
            else
            {
                Instantiate(Block.puff, transform.position, Quaternion.Euler(-90f, 0, 0));
            }
            block.Damage(1, gameObject);
            // Hp is read after Damage, so the hit sound plays while the block survives and the
            // bounce sound plays once Hp reaches 0 or less.
            audio.PlayOneShot((block.Hp > 0) ? SoundHitBrick : SoundHitBrickBounce);
        }

        if (paddle)
        {
            LastPaddle = paddle;
            LastPaddle.Player.AddEnergy();
            // Integer Random.Range excludes the maximum, so any index in glaive1 can be picked.
            int index = UnityEngine.Random.Range(0, glaive1.Length);
            audio.PlayOneShot(glaive1[index]);
            // With glue active, the ball stops and becomes a child of the paddle; FixedUpdate then
            // holds it until Launch.
            if (paddle.glues > 0)
            {
                rigidBody.velocity = Vector3.zero;
                gameObject.transform.parent = other.transform;
            }
        }
        if (other.gameObject.name == "Bottom")
        {
            loser = 0;
            Destroy(gameObject);
            Destroyed(this);
        }
        if (other.gameObject.name == "Bottom2")
        {
            loser = 1;
            Destroy(gameObject);
            Destroyed(this);
        }
        if (other.gameObject.CompareTag("Shape"))
        {
            audio.PlayOneShot(shape);
        }
        if (other.gameObject.CompareTag("Wall"))
        {
            audio.PlayOneShot(SoundHitWall);
        }
    }

    /// <summary>
    /// Relaunches along the last bounce velocity if there is one. Otherwise it launches straight
    /// toward the opponent: back for a ball held by "P2Paddle", forward for any other. Unparenting
    /// last makes FixedUpdate resume normal movement. A ball launched before its Start remembers
    /// the paddle it leaves.
    /// </summary>
    public void Launch()
    {
        if (!LastPaddle) LastPaddle = GetComponentInParent<Paddle>();
        if (reflect != Vector3.zero)
            GetComponent<Rigidbody>().velocity = reflect;
        else {
            string p = string.Empty;
            if (transform.parent)
                p = transform.parent.name;
            GetComponent<Rigidbody>().velocity = (p == "P2Paddle") ? Vector3.back : Vector3.forward;
        }
        // Clearing isKinematic also releases a ball that BlastField made kinematic.
        GetComponent<Rigidbody>().isKinematic = false;
        transform.parent = null;
    }
}
