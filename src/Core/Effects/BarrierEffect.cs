/*
 * Shows a paddle's barrier for ten seconds. A counter on the paddle lets overlapping barrier
 * effects keep it visible until the last one ends.
 */
using UnityEngine;

namespace Core.Effects
{
    public class BarrierEffect : Effect
    {
        private Paddle paddle;
        private float endTime;

        public BarrierEffect(Paddle paddle) : base(paddle.Effects)
        {
            this.endTime = Time.time + 10;
            this.paddle = paddle;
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
            base.Enable();
            this.paddle.barriers += 1;
            this.paddle.Barrier.SetActive(true);
        }

        public override void Disable()
        {
            base.Disable();
            this.paddle.barriers -= 1;
            // Hides the barrier only when no other active barrier effect still holds the counter
            // above zero, e.g. two overlapping effects go 2, 1, 0.
            if (paddle.barriers <= 0) { this.paddle.Barrier.SetActive(false); }
        }
    }
}
