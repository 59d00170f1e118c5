/*
 * Makes a ball big and fast for nine seconds from construction. Enable sets speed 24, multiplies
 * the current velocity by 1.5 and scales the ball to 1.2. Disable, called by Update when time is
 * up, divides by 1.5 again and restores speed 13 and scale 0.45.
 */
using UnityEngine;

namespace Core.Effects
{
    public class UltraBallEffect : Effect
    {
        private Ball ball;
        private float endTime;

        /// <summary>
        /// Big and fast at once; lasts 9 seconds from construction.
        /// </summary>
        public UltraBallEffect(Ball ball) : base(ball.Effects)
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
            // Other speed and size effects on this ball are disabled first, so their restores run
            // before this effect applies its own values.
            for (int i = 0; i < manager.effects.Count; i++)
            {
                if (manager.effects[i] is FastBallEffect || manager.effects[i] is SlowBallEffect || manager.effects[i] is UltraBallEffect || manager.effects[i] is BigBallEffect) manager.effects[i].Disable();
            }
            base.Enable();
            this.ball.speed = 24f;
            // The velocity is scaled at once: 13 becomes 19.5.
            ball.GetComponent<Rigidbody>().velocity *= 1.5f;
            ball.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            ball.ChangeParticle(2);
        }

        public override void Disable()
        {
            base.Disable();
            this.ball.speed = 13f;
            ball.GetComponent<Rigidbody>().velocity /= 1.5f;
            ball.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            ball.ChangeParticle(9);
        }
    }
}
