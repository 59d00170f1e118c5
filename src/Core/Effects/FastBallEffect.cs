/*
 * Speeds the ball up for nine seconds: speed becomes 24 and the current velocity is multiplied by
 * 1.5, then divided by 1.5 on Disable. Any fast, slow, ultra or big ball effect already in the
 * manager is disabled first.
 */
using UnityEngine;

namespace Core.Effects
{
    public class FastBallEffect : Effect
    {
        private Ball ball;
        private float endTime;

        public FastBallEffect(Ball ball) : base(ball.Effects)
        {
            this.endTime = Time.time + 9;
            this.ball = ball;
        }

        public override void Update()
        {
            if (Time.time >= endTime)
            {
                this.Disable();
            }
        }

        public override void Enable()
        {
            for (int i = 0; i < manager.effects.Count; i++)
            {
                if (manager.effects[i] is FastBallEffect || manager.effects[i] is SlowBallEffect || manager.effects[i] is UltraBallEffect || manager.effects[i] is BigBallEffect) manager.effects[i].Disable();
            }
            base.Enable();
            this.ball.speed = 24f;
            // Scaling the live Rigidbody velocity changes the motion at once, not only the stored
            // speed; e.g. a velocity of (8,0,6) becomes (12,0,9).
            ball.GetComponent<Rigidbody>().velocity *= 1.5f;
            // Forces normal scale, the same value BigBallEffect.Disable restores.
            this.ball.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            ball.ChangeParticle(1);
        }

        public override void Disable()
        {
            base.Disable();
            this.ball.speed = 13f;
            ball.GetComponent<Rigidbody>().velocity /= 1.5f;
            ball.ChangeParticle(9);
        }
    }
}
