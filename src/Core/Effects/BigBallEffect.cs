/*
 * Enlarges the ball to scale 1.2 for twenty seconds. Before registering, it disables any fast,
 * slow, ultra or big ball effect in the ball's manager, so a new effect of these kinds replaces an
 * earlier one.
 */
using UnityEngine;

namespace Core.Effects
{
    public class BigBallEffect : Effect
    {
        private Ball ball;
        private float endTime;

        public BigBallEffect(Ball ball) : base(ball.Effects)
        {
            this.endTime = Time.time + 20;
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
            // base.Enable runs after the loop, so the new effect is not among those it disables.
            base.Enable();
            ball.ChangeParticle(0);
            ball.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        public override void Disable()
        {
            base.Disable();
            // Resets scale to 0.45, the same value FastBallEffect.Enable applies.
            ball.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            ball.ChangeParticle(9);
        }
    }
}
