/*
 * Adds change to a paddle's UnclampedSize on Enable and subtracts the same amount on Disable,
 * which Update calls fifteen seconds after construction. Because it adds rather than sets,
 * overlapping effects stack: two +1 effects give +2, and +1 once the first ends.
 */
using UnityEngine;

namespace Core.Effects
{
    public class PaddleSizeChangeEffect : Effect
    {
        private Paddle paddle;
        private float change;
        private float endTime;

        /// <summary>
        /// Lasts 15 seconds from construction.
        /// </summary>
        public PaddleSizeChangeEffect(Paddle paddle, float change) : base(paddle.Effects)
        {
            this.endTime = Time.time + 15;
            this.paddle = paddle;
            this.change = change;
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
            this.paddle.UnclampedSize += change;
        }

        public override void Disable()
        {
            base.Disable();
            this.paddle.UnclampedSize -= change;
        }
    }
}
