using UnityEngine;

namespace Core.Weapons
{
    /// <summary>
    /// Fires one rocket that destroys the brick it hits, then detaches.
    /// </summary>
    public class RocketLauncher : Weapon
    {
        public RocketLauncher(Paddle paddle) : base(paddle)
        {
        }

        protected override GameObject EffectObject => paddle.RocketEffect;

        public override void Shoot()
        {
            Fire(paddle.rocket).GetComponent<Missile>().destroysBrick = true;
            Disable();
        }
    }
}
