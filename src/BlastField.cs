/*
 * Captures free balls that enter its trigger, holds them kinematic while pulling them to its
 * center, and throws them out along direction when disabled. OnEnable starts each capture cycle
 * with an empty list and an active trigger, and OnDisable releases every captured ball that still
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlastField : MonoBehaviour
{
    [SerializeField]
    private Vector3 direction = Vector3.back;
    private Collider coll;

    private List<Ball> balls = new List<Ball>();

    protected void Awake()
    {
        coll = GetComponent<Collider>();

        // Normalized once, so a released ball moves at exactly ball.speed.
        direction.Normalize();
    }

    protected void OnEnable()
    {
        balls.Clear();
        coll.enabled = true;
    }

    protected void OnDisable()
    {
        coll.enabled = false;

        foreach (var ball in balls)
        {
            if (!ball)
                continue;
            var rb = ball.GetComponent<Rigidbody>();
            rb.isKinematic = false;
            // The release heading is direction turned by up to 6 degrees either way and scaled to
            // the ball's speed. It is mirrored when the last paddle belongs to player index 1, and
            // the 0.5 step then moves the ball along that heading.
            rb.velocity = Quaternion.Euler(0, UnityEngine.Random.Range(-6f, 6f), 0) * direction * ball.speed;
            if (ball.LastPaddle.playerIndex == 1)
                rb.velocity *= -1f;
            rb.position += rb.velocity.normalized * 0.5f;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.attachedRigidbody) return;

        Ball ball = other.GetComponentInParent<Ball>();
        if (!ball) return;

        // Balls showing the crazy trail and balls held by a paddle are not captured.
        if (ball.particlesCrazy.activeSelf || ball.transform.parent != null)
        {
            return;
        }

        ball.GetComponent<Rigidbody>().isKinematic = true;
        balls.Add(ball);
    }

    private void Update()
    {
        foreach (var ball in balls)
        {
            if (!ball) continue;
            // Moves the ball 10% of the remaining horizontal distance to the center each frame
            // while keeping its height; for example, x goes from 10 to 9 to 8.1 toward a center at
            // 0.
            ball.transform.position = Vector3.Lerp(ball.transform.position,
                new Vector3(transform.position.x,
                    ball.transform.position.y,
                transform.position.z),
                0.1f);
        }
    }
}
