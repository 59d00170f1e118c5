/*
 * Activates the paddle's force field object for twelve seconds while registered with the paddle's
 * effect manager. There is no counter as the barrier has, so the end of any force field effect
 * hides it.
 */
using UnityEngine;

namespace Core.Effects
{
    public class ForceFieldEffect : Effect
    {
        private Paddle paddle;
        private float endTime;

        public ForceFieldEffect(Paddle paddle) : base(paddle.Effects)
        {
            this.endTime = Time.time + 12;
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
            this.paddle.ForceFieldEffect.SetActive(true);
        }

        public override void Disable()
        {
            base.Disable();
            this.paddle.ForceFieldEffect.SetActive(false);
        }
    }
}
