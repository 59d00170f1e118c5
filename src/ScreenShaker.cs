using UnityEngine;

/// Utility class to create a screen shaker animation with power.
public class ScreenShaker : MonoBehaviour
{
    ///To control the shake you can edit Drag and Elasticity variables. 
    /// This is usefull to calculate the shake velocity
    public float Drag = 6f; //the drag
    public float Elasticity = 200; // the elasticity

    ///Regular position
    Vector3 position = new Vector3(1, 30, 20);
    Vector3 velocity = Vector3.zero;
    Vector3 start;

    /// Get initial position
    void Start ()
    {
        position = start = transform.position;
    }

    /// Create force and perform the shake 
    void Update ()
    {
        // A damped spring that pulls x and z toward the start position. Elasticity and Drag apply
        // per second. For example, x 0.1 from the start with velocity 0 over a 0.02 s frame gives
        // velocity -0.4.
        velocity.x -= ((position.x - start.x) * Elasticity + velocity.x * Drag) * Time.deltaTime;
        velocity.z -= ((position.z - start.z) * Elasticity + velocity.z * Drag) * Time.deltaTime;

        // y is never changed, so the shake stays in the x-z plane.
        position.x += velocity.x * Time.deltaTime;
        position.z += velocity.z * Time.deltaTime;

        //At the end just change the position
        transform.position = position;
    }

    public void Shake(Vector3 power)
    {
        velocity.x += power.x;
        // The y component of power is ignored.
        velocity.z += power.z;
    }
}
