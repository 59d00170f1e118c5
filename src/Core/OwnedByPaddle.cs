using UnityEngine;

namespace Core
{
    /// <summary>
    /// Marks a shot with the paddle that fired it.
    /// </summary>
    public class OwnedByPaddle : MonoBehaviour
    {
        public Paddle Owner;
    }
}
