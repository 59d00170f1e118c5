/*
 * Assembles a brick stage out of scripted GameObjects, then each frame works out by plain distance
 * checks which ball, power-up or shot touches which paddle, brick, wall or goal, and sends the
 * matching collision or trigger messages. Build registers the prefabs that game scripts load by
 * path and creates the scene objects inactive through Root. It then wires the GameManager, HUD and
 * pause menu and wakes the roots together at the end. Step advances the engine one frame, then
 * runs BallHits, the power-up pickups and the missile hits; BallHits and Out either bounce a body
 * or hand it to a goal trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of a stage: builds the scene as the scene file would hold it (art is blank)
/// and reports each frame the hits that the physics engine would detect.
/// </summary>
public class Stage
{
    /// <summary>
    /// Set by Build, so the host can reach the stage after SceneManager.LoadScene has run the
    /// registered builder.
    /// </summary>
    public static Stage Current;
    public GameManager Manager;
    public Paddle[] Paddles;
    /// <summary>
    /// Goal walls, one per side; Out picks among them by which one a body has passed.
    /// </summary>
    public GameObject[] Bottoms;
    public Block[] Bricks;
    public TempBackToMenu Pause;
    /// <summary>
    /// Starts with an empty delegate, so Step can raise it with no null check.
    /// </summary>
    public event Action<PowerUpBase, Paddle> PickedUp = delegate { };
    /// <summary>
    /// Set only outside versus; while it stays null, BallHits never bounces off a top wall, so
    /// balls going up can reach Bottom2.
    /// </summary>
    private GameObject topWall;
    /// <summary>
    /// Every object made by Root, kept so Build can activate them all at the end.
    /// </summary>
    private readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// One paddle and player, or in versus (BeatPlayer, two players) "P2Paddle" and "Bottom2" on
    /// the far side.
    /// </summary>
    public static Stage Build(Mode.Objective objective = Mode.Objective.DestroyBricks, byte players = 1)
    {
        // Current is set first, so it already points at this stage while the rest is built.
        var s = Current = new Stage();
        var versus = players > 1;
        // Registered under a resource path so scripts can load it; DestroyAfterTime removes each
        // puff after one second.
        var puff = Engine.Prefab("Puff");
        puff.AddComponent<ParticleSystem>();
        puff.AddComponent<DestroyAfterTime>().Time = 1f;
        Engine.Register("Particles/Puff", puff);
        var energyParticle = Engine.Prefab("EnergyParticle");
        energyParticle.AddComponent<ParticleSystem>();
        Engine.Register("EnergyParticle", energyParticle);
        var blastField = Engine.Prefab("BlastBrickField");
        blastField.AddComponent<Collider>();
        blastField.AddComponent<BlastField>();
        Engine.Register("Particles/BlastBrickField", blastField);
        // The ball prefab is built before the power-ups because the ExtraBall prefab needs it.
        var ball = BallPrefab();
        RegisterPowerUps(ball);

        // One rocket prefab is shared by every paddle.
        var rocket = Shot("Rocket");
        var barriers = new List<GameObject>();
        // Paddle 0 sits at z -10 with its barrier one unit behind at -11; in versus paddle 1
        // mirrors it at z 10 with a barrier at 11.
        s.Paddles = Enumerable.Range(0, versus ? 2 : 1).Select(i =>
        {
            var barrier = new GameObject(i == 0 ? "Barrier" : "Barrier2", typeof(Collider));
            barrier.transform.position = new Vector3(0, 0, i == 0 ? -11f : 11f);
            barriers.Add(barrier);
            return s.PaddleObject(i == 0 ? "Paddle" : "P2Paddle", i == 0 ? -10f : 10f, rocket);
        }).ToArray();
        // The goals lie past the barriers, at z -12 and, in versus only, at z 12.
        s.Bottoms = new[] { s.Wall("Bottom", new Vector3(0, 0, -12f), null) }
            .Concat(versus ? new[] { s.Wall("Bottom2", new Vector3(0, 0, 12f), null) } : new GameObject[0]).ToArray();
        // The side walls stand at x ±13.2; BallHits bounces a ball toward them once its x passes
        // ±12.7.
        s.Wall("Wall Left", new Vector3(-13.2f, 0, 0), "Wall");
        s.Wall("Wall Right", new Vector3(13.2f, 0, 0), "Wall");
        if (!versus) s.topWall = s.Wall("Wall Top", new Vector3(0, 0, 14f), "Wall");

        // Four breakable bricks in a row at z 6, a Collectable at z 2 in front and an unbreakable
        // brick behind at z 9.
        s.Bricks = new[]
        {
            s.Brick("Brick 1", new Vector3(-6, 0, 6), typeof(Block), false),
            s.Brick("Brick 2", new Vector3(-2, 0, 6), typeof(Block), false),
            s.Brick("Brick 3", new Vector3(2, 0, 6), typeof(Block), false),
            s.Brick("Brick 4", new Vector3(6, 0, 6), typeof(Block), false),
            s.Brick("Collectable", new Vector3(0, 0, 2), typeof(Collectable), false),
            s.Brick("Unbreakable", new Vector3(0, 0, 9), typeof(Block), true),
        };

        // The achievements are loaded before the stage starts, as when they come from the menu.
        s.Root("AchievementsManager").AddComponent<AchievementsManager>();
        // Its fields are set while the object is still inactive, so they are in place when it
        // wakes.
        var gm = s.Root("GameManager").AddComponent<GameManager>();
        gm.objective = objective;
        gm.players = players;
        gm.stage = 1;
        gm.lives = 3;
        gm.ballPrefab = ball;
        gm.paddles = s.Paddles;
        gm.barriers = barriers.ToArray();
        gm.powerupSound = Clip("Powerup");
        s.Manager = gm;

        // One lives text and one energy image per player, named by the player's 1-based number;
        // the host reads "Lives P1".
        for (var i = 0; i < players; i++)
        {
            s.Root("Lives P" + (i + 1), typeof(Text)).AddComponent<LivesUpdater>().playerID = i;
            var energy = s.Root("Energy P" + (i + 1), typeof(Image)).AddComponent<EnergyUpdater>();
            energy.playerID = i;
            energy.fullColor = Color.yellow;
        }
        var variables = s.Root("Variables", typeof(VariableHolder));
        variables.tag = "Variables";

        // The two menus are made outside Root, so they are not in roots and stay hidden when Build
        // wakes the scene.
        var pause = s.Root("PauseMenu").AddComponent<TempBackToMenu>();
        pause.ES = s.Root("EventSystem").AddComponent<EventSystem>();
        pause.pauseMenu = new GameObject("Menu");
        pause.vspauseMenu = new GameObject("VS Menu");
        pause.StoreSelected = Child("Resume", pause.pauseMenu, typeof(Button));
        pause.StoreSelectedVS = Child("Resume VS", pause.vspauseMenu, typeof(Button));
        pause.pauseMenu.SetActive(false);
        pause.vspauseMenu.SetActive(false);
        s.Pause = pause;

        // The scene's objects wake together once their fields are set, as a loaded scene does.
        foreach (var root in s.roots) root.SetActive(true);
        return s;
    }

    /// <summary>
    /// Runs one frame, then reports the hits of balls, power-ups and shots.
    /// </summary>
    public void Step()
    {
        // The engine moves bodies first, so contacts are checked at the new positions.
        Engine.Step();
        // Only free balls are checked; a ball resting on a paddle has a parent. The snapshot keeps
        // the walk stable while hit handlers add or remove balls.
        foreach (var ball in GameManager.ListOfBalls.Where(b => b && b.transform.parent == null).ToArray()) BallHits(ball);
        foreach (var powerUp in GameManager.ListOfPowerUps.Where(p => p && p.GetComponent<Collider>().enabled).ToArray())
        {
            // The first paddle within half its Size plus 0.5 in x, and inside Near's z window,
            // catches the power-up; one that nobody catches goes to Out.
            var paddle = Paddles.FirstOrDefault(p => Near(powerUp.gameObject, p.gameObject, p.Size / 2 + 0.5f));
            if (paddle)
            {
                Trigger(powerUp.gameObject, paddle.gameObject);
                PickedUp(powerUp, paddle);
            }
            else Out(powerUp.gameObject);
        }
        foreach (var shot in Object.FindObjectsOfType<Missile>())
        {
            // Each missile triggers the first open block within 1.2 in x.
            var block = OpenBlocks().FirstOrDefault(b => Near(shot.gameObject, b.gameObject, 1.2f));
            if (block) Trigger(shot.gameObject, block.gameObject);
        }
    }

    /// <summary>
    /// Sends OnCollisionEnter to both bodies, as the physics engine does after it has bounced them.
    /// The contact point is on b's face toward a, at a's x.
    /// </summary>
    public static void Hit(GameObject a, GameObject b)
    {
        // Example: a ball at z 5.5 meets a brick at z 6 with scale z 1, so Sign(-0.5) is -1 and
        // the face is at 6 - 0.5 = 5.5.
        var face = b.transform.position.z + Math.Sign(a.transform.position.z - b.transform.position.z) * b.transform.localScale.z / 2;
        var point = new Vector3(a.transform.position.x, b.transform.position.y, face);
        // Each side gets the other's collider and the velocity relative to itself.
        a.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>(), Velocity(b) - Velocity(a), new ContactPoint(point, b.GetComponent<Collider>())));
        b.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>(), Velocity(a) - Velocity(b), new ContactPoint(point, a.GetComponent<Collider>())));
    }

    /// <summary>
    /// Sends OnTriggerEnter to both objects, as when a body enters a trigger.
    /// </summary>
    public static void Trigger(GameObject body, GameObject trigger)
    {
        // Each object receives the other's collider.
        body.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        trigger.SendMessage("OnTriggerEnter", body.GetComponent<Collider>());
    }

    private void BallHits(Ball ball)
    {
        var rb = ball.GetComponent<Rigidbody>();
        var v = rb.velocity;
        var z = ball.transform.position.z;
        // A block counts only when the ball moves toward it: v.z = 13, block z 6, ball z 5.5 gives
        // 13 × 0.5 > 0. A ball moving away passes through.
        var block = OpenBlocks().FirstOrDefault(b => Near(ball.gameObject, b.gameObject, 1.2f) && v.z * (b.transform.position.z - z) > 0);
        var paddle = Paddles.FirstOrDefault(p => Near(ball.gameObject, p.gameObject, p.Size / 2 + 0.3f) && v.z * (p.transform.position.z - z) > 0);
        // A block wins over a paddle.
        GameObject other = block ? block.gameObject : paddle ? paddle.gameObject : null;
        // The top wall overrides both when the ball is within 0.5 of it and moving up.
        if (topWall && z > topWall.transform.position.z - 0.5f && v.z > 0) other = topWall;
        // The x width of 14 spans the whole field between the side walls, so any active barrier
        // ahead in z overrides every other choice.
        var barrier = Manager.barriers.FirstOrDefault(b => b.activeInHierarchy && Near(ball.gameObject, b, 14f) && v.z * (b.transform.position.z - z) > 0);
        if (barrier) other = barrier;
        if (other)
        {
            // Only z is flipped before the messages, so handlers see the bounced velocity.
            rb.velocity = new Vector3(v.x, v.y, -v.z);
            Hit(ball.gameObject, other);
        }
        else if (Mathf.Abs(ball.transform.position.x) > 12.7f && v.x * ball.transform.position.x > 0)
        {
            // Example: at x 12.8 with v.x 5 the product is positive, so x is flipped and "Wall
            // Right" is hit.
            rb.velocity = new Vector3(-v.x, v.y, v.z);
            Hit(ball.gameObject, GameObject.Find(v.x > 0 ? "Wall Right" : "Wall Left"));
        }
        else Out(ball.gameObject);
    }

    // A body past a goal zone enters its trigger.
    private void Out(GameObject body)
    {
        // A bottom is passed when the body lies beyond it, away from the centre. Bottom at -12 and
        // body at -12.5 give (-0.5) × (-12) = 6 > 0; a body at -11 gives -12.
        var bottom = Bottoms.FirstOrDefault(b => (body.transform.position.z - b.transform.position.z) * b.transform.position.z > 0);
        if (bottom) Trigger(body, bottom);
    }

    /// <summary>
    /// The b check skips destroyed objects; a block with a disabled collider takes no hits.
    /// </summary>
    private static IEnumerable<Block> OpenBlocks() => GameManager.ListOfBlocks.Where(b => b && b.GetComponent<Collider>().enabled);

    private static bool Near(GameObject a, GameObject b, float width)
    {
        // The z window is never under 0.6; at speed 24 with a deltaTime of 0.05 it grows to 1.2.
        var d = a.transform.position - b.transform.position;
        // A fast body is looked for as far as it moves in a frame.
        return Mathf.Abs(d.x) < width && Mathf.Abs(d.z) < Mathf.Max(0.6f, Mathf.Abs(Velocity(a).z) * Time.deltaTime);
    }

    private static Vector3 Velocity(GameObject go)
    {
        var rb = go.GetComponent<Rigidbody>();
        // A body without a Rigidbody counts as still.
        return rb ? rb.velocity : Vector3.zero;
    }

    /// <summary>
    /// Sets a [SerializeField] private field, as the scene file does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // The walk goes through base classes because GetField does not return private fields
        // declared in a base type; if no type has the field, nothing is set.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            if (f != null) { f.SetValue(target, value); return; }
        }
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    // Scene objects are made inactive and woken together at the end of Build.
    private GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        // Deactivated before components are added, so their Awake is held until the roots are
        // woken.
        go.SetActive(false);
        foreach (var type in components) go.AddComponent(type);
        roots.Add(go);
        return go;
    }

    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local transform at its defaults under the parent.
        go.transform.SetParent(parent.transform, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    private GameObject Wall(string name, Vector3 position, string tag)
    {
        var go = Root(name, typeof(Collider));
        go.transform.position = position;
        if (tag != null) go.tag = tag;
        return go;
    }

    private Paddle PaddleObject(string name, float z, GameObject rocket)
    {
        var go = Root(name, typeof(Rigidbody), typeof(Collider));
        go.transform.position = new Vector3(0, 0, z);
        // Scale x 2 widens the paddle along the field.
        go.transform.localScale = new Vector3(2, 1, 1);
        // Kinematic, so the paddle is moved by its script and not pushed by the engine.
        go.GetComponent<Rigidbody>().isKinematic = true;
        var paddle = go.AddComponent<Paddle>();
        go.AddComponent<PaddleInput>();
        Set(paddle, "speed", 20f);
        paddle.BallPosition = Child("BallPosition", go).transform;
        // The ball rests 0.6 toward the field: +z for the bottom paddle, -z for the far one.
        paddle.BallPosition.localPosition = new Vector3(0, 0, z < 0 ? 0.6f : -0.6f);
        paddle.animChild = Child("Glaive", go, typeof(Animator)).GetComponent<Animator>();
        paddle.GlueEffect = Child("Glue", go);
        paddle.RocketEffect = Child("Rocket", go);
        paddle.BlasterEffect = Child("Blaster", go);
        paddle.ForceFieldEffect = Child("ForceField", go);
        // The effect objects start hidden; effects and weapons show them while active.
        foreach (var effect in new[] { paddle.GlueEffect, paddle.RocketEffect, paddle.BlasterEffect, paddle.ForceFieldEffect }) effect.SetActive(false);
        paddle.rocket = rocket;
        return paddle;
    }

    private Block Brick(string name, Vector3 position, Type type, bool unbreakable)
    {
        var go = Root(name);
        go.transform.position = position;
        // The cast needs type to be Block or derive from it, as Collectable must.
        var block = (Block)go.AddComponent(type);
        block.undestroyable = unbreakable;
        go.AddComponent<Renderer>().sharedMaterial = new Material { name = unbreakable ? "Undestroyable" : "Col1" };
        go.GetComponent<Animation>().AddClip("Woggle", 0.3f);
        go.AddComponent<DropPowerUpOnHit>();
        return block;
    }

    private static GameObject BallPrefab()
    {
        var go = Engine.Prefab("Ball");
        go.AddComponent<Rigidbody>();
        go.AddComponent<Collider>();
        // The 0.45 scale and speed 13 are the values UltraBallEffect and SlowBallEffect restore on
        // Disable.
        go.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
        var ball = go.AddComponent<Ball>();
        ball.speed = 13f;
        ball.particlesNormal = Engine.Prefab("Particles Normal", go.transform);
        ball.particlesBig = Engine.Prefab("Particles Big", go.transform);
        ball.particlesFast = Engine.Prefab("Particles Fast", go.transform);
        ball.particlesUltra = Engine.Prefab("Particles Ultra", go.transform);
        ball.particlesCrazy = Engine.Prefab("Particles Crazy", go.transform);
        // All particle children are cleared first, so only the normal one shows.
        ball.ClearParticles();
        ball.particlesNormal.SetActive(true);
        ball.SoundHitWall = Clip("HitWall");
        ball.SoundHitBrick = Clip("HitBrick");
        ball.SoundHitBrickBounce = Clip("HitBrickBounce");
        ball.undestroyable = Clip("Undestroyable");
        ball.shape = Clip("Shape");
        ball.glaive1 = new[] { Clip("Glaive") };
        return go;
    }

    private static GameObject Shot(string name)
    {
        var go = Engine.Prefab(name);
        go.AddComponent<Collider>();
        // ConstantSpeed carries the velocity that Weapon.Fire sets; Missile handles the brick hit.
        go.AddComponent<ConstantSpeed>();
        go.AddComponent<Missile>();
        return go;
    }

    // Each power-up prefab is built from one of the power-up classes.
    private static void RegisterPowerUps(GameObject ball)
    {
        // Each prefab is registered under "PowerUps/<folder>/<type name>", with an optional setter
        // for the power-up's own fields.
        void PowerUp(string folder, Type type, Action<PowerUpBase> set = null)
        {
            var go = Engine.Prefab(type.Name);
            Engine.Prefab("Model", go.transform).AddComponent<Renderer>();
            var powerUp = (PowerUpBase)go.AddComponent(type);
            set?.Invoke(powerUp);
            Engine.Register("PowerUps/" + folder + "/" + type.Name, go);
        }
        PowerUp("Normal", typeof(ExtraBall), p => ((ExtraBall)p).BallPrefab = ball);
        PowerUp("Normal", typeof(ExtraLife));
        PowerUp("Normal", typeof(GluePowerUp));
        PowerUp("Normal", typeof(ForceFieldPowerUp));
        PowerUp("Normal", typeof(BottomSafe));
        PowerUp("Normal", typeof(FasterPaddlePowerUp));
        PowerUp("Normal", typeof(SlowerPaddlePowerUp));
        // The private field change is set to 1.
        PowerUp("Normal", typeof(ChangeSize), p => Set(p, "change", 1f));
        PowerUp("Normal", typeof(BigBallPowerUp));
        PowerUp("Normal", typeof(FastBall));
        PowerUp("Normal", typeof(SlowBall));
        PowerUp("Super", typeof(UltraBall));
        PowerUp("Super", typeof(RocketPowerup));
        // A separate missile prefab; unlike the rocket, its destroysBrick is left false, so it
        // takes one hit point.
        PowerUp("Super", typeof(BlasterPowerup), p => ((BlasterPowerup)p).missile = Shot("Missile").GetComponent<Missile>());
    }
}
