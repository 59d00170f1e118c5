/*
 * Destroys its own GameObject Time seconds after Start, three by default.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float Time = 3f;

    protected void Start()
    {
        Destroy(this.gameObject, this.Time);
    }
}
