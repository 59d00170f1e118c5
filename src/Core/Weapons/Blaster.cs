using UnityEngine;

namespace Core.Weapons
{
    /// <summary>
    /// Fires one missile per shot and detaches when its ammo runs out.
    /// </summary>
    public class Blaster : Weapon
    {
        private Missile missile;
        private int ammo;

        public Blaster(Paddle paddle, Missile missile, int ammo) : base(paddle)
        {
            this.missile = missile;
            this.ammo = ammo;
        }

        protected override GameObject EffectObject => paddle.BlasterEffect;

        public override void Shoot()
        {
            Fire(missile.gameObject);
            if (--ammo <= 0) Disable();
        }
    }
}
