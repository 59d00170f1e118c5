/*
 * Slows a ball to speed 7 for nine seconds from construction. Update then calls Disable, which
 * sets the speed back to 13, the ball prefab's starting speed.
 */
using UnityEngine;

namespace Core.Effects
{
    public class SlowBallEffect : Effect
    {
        private Ball ball;
        private float endTime;

        public SlowBallEffect(Ball ball) : base(ball.Effects)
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
            // Fast, slow, ultra and big ball effects already on this ball are disabled first, so
            // the older effects' Disable calls run before this effect sets speed 7.
            for (int i = 0; i < manager.effects.Count; i++)
            {
                if (manager.effects[i] is FastBallEffect || manager.effects[i] is SlowBallEffect || manager.effects[i] is UltraBallEffect || manager.effects[i] is BigBallEffect) manager.effects[i].Disable();
            }
            base.Enable();
            this.ball.speed = 7f;
            ball.ChangeParticle(9);
        }

        public override void Disable()
        {
            base.Disable();
            this.ball.speed = 13f;
            ball.ChangeParticle(9);
        }
    }
}
