/*
 * A timed effect that raises a paddle's glue count and shows its Glue object. Update ends it
 * through Disable ten seconds after construction, not after Enable.
 */
using UnityEngine;

namespace Core.Effects
{
    public class GlueEffect : Effect
    {
        private Paddle paddle;
        private float endTime;

        /// <summary>
        /// Lasts 10 seconds from construction.
        /// </summary>
        public GlueEffect(Paddle paddle) : base(paddle.Effects)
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
            // Counted like barriers, so the glue stays until the last one ends.
            this.paddle.glues += 1;
            this.paddle.GlueEffect.SetActive(true);
        }

        public override void Disable()
        {
            base.Disable();
            this.paddle.glues -= 1;
            // The object is hidden only at zero, so when an earlier glue ends first, it stays
            // shown for a later one.
            if (paddle.glues <= 0) { this.paddle.GlueEffect.SetActive(false); }
        }
    }
}
