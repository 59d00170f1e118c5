using UnityEngine;

namespace Core
{
    /// <summary>
    /// A shot that takes one hit point from the brick it hits, or destroys it, and is gone after.
    /// </summary>
    public class Missile : MonoBehaviour
    {
        public bool destroysBrick;

        private void OnTriggerEnter(Collider other)
        {
            var block = other.GetComponentInParent<Block>();
            if (!block) return;
            if (destroysBrick) block.Destroy(gameObject);
            else block.Damage(1, gameObject);
            Destroy(gameObject);
        }
    }
}
