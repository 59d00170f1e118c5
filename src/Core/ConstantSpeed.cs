/*
 * Moves the object every physics step, with Velocity.y driving world Z rather than Y.
 */
using UnityEngine;

namespace Core
{
    public class ConstantSpeed : MonoBehaviour
    {
        public Vector2 Velocity;

        private void FixedUpdate()
        {
            this.transform.position += new Vector3(this.Velocity.x, 0, this.Velocity.y) * Time.fixedDeltaTime;
        }
    }
}
