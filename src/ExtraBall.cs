using UnityEngine;

/// PowerUp to spawn an extra ball attached to the colliding object.
public class ExtraBall : PowerUpBase
{
    public GameObject BallPrefab;

    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        // The ball is parented to the colliding object, then launched at once.
        var go = Instantiate(BallPrefab, other.transform);
        go.GetComponent<Ball>().Launch();
    }
}
