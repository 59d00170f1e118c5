using System;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// A weapon attached to a paddle, shown by one of the paddle's effect objects while attached.
    /// </summary>
    public abstract class Weapon
    {
        private const float ShotSpeed = 25f;

        public static event Action<Weapon> Shooted = delegate { };

        protected Paddle paddle;

        protected Weapon(Paddle paddle)
        {
            this.paddle = paddle;
        }

        protected abstract GameObject EffectObject { get; }

        public abstract void Shoot();

        public virtual void Enable()
        {
            paddle.AddWeapon(this);
            EffectObject.SetActive(true);
        }

        public virtual void Disable()
        {
            paddle.RemoveWeapon(this);
            EffectObject.SetActive(false);
        }

        /// <summary>
        /// Fires one shot toward the opponent: forward for player index 0, back otherwise.
        /// </summary>
        protected GameObject Fire(GameObject prefab)
        {
            var shot = UnityEngine.Object.Instantiate(prefab, paddle.transform.position, prefab.transform.rotation);
            var move = shot.GetComponent<ConstantSpeed>();
            if (!move) move = shot.AddComponent<ConstantSpeed>();
            move.Velocity = new Vector2(0, paddle.playerIndex == 0 ? ShotSpeed : -ShotSpeed);
            var owner = shot.GetComponent<OwnedByPaddle>();
            if (!owner) owner = shot.AddComponent<OwnedByPaddle>();
            owner.Owner = paddle;
            Shooted(this);
            return shot;
        }
    }
}
