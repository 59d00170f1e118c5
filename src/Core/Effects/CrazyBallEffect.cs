/*
 * Runs the ball at speed 55 for ten seconds, zeroes the player's energy and gives player.time the
 * same deadline. Like the other ball effects, it first disables any fast, slow, ultra or big ball
 * effect.
 */
using UnityEngine;

namespace Core.Effects
{
    public class CrazyBallEffect : Effect
    {
        private Ball ball;
        private float endTime;
        private Player player;

        public CrazyBallEffect(Ball ball, Player player) : base(ball.Effects)
        {
            player.time = Time.time + 10;
            this.endTime = Time.time + 10f;
            this.ball = ball;
            this.player = player;
            player.CurrentEnergy = 0;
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
            // CrazyBallEffect is not among the checked types, so an earlier crazy effect keeps
            // running alongside a new one.
            for (int i = 0; i < manager.effects.Count; i++)
            {
                if (manager.effects[i] is FastBallEffect || manager.effects[i] is SlowBallEffect || manager.effects[i] is UltraBallEffect || manager.effects[i] is BigBallEffect) manager.effects[i].Disable();
            }
            base.Enable();
            this.ball.speed = 55f;
            ball.ChangeParticle(3);
        }

        public override void Disable()
        {
            base.Disable();
            this.ball.speed = 11f;
            ball.ChangeParticle(9);
            // Clears the player's crazy flag when the effect ends, although the constructor never
            // sets it.
            player.crazy = false;
        }
    }
}
