/*
 * Cycles a brick between a field phase and a solid phase. After startTime, the field shows and the
 * brick's collider turns off for timeOn seconds; then the field hides and the collider returns for
 * timeOff seconds, repeating through chained Invoke calls.
 */
using UnityEngine;

public class BlastBrick : MonoBehaviour
{
    [SerializeField]
    private GameObject field;
    private Collider collider;

    [SerializeField]
    private float startTime = 2;
    [SerializeField]
    private float timeOn = 4;
    [SerializeField]
    private float timeOff = 1;

    protected void Awake()
    {
        if (field == null)
        {
            field = GameObject.Instantiate(
                Resources.Load<GameObject>("Particles/BlastBrickField"),
                transform);
        }
        field.SetActive(false);
        // The field is deactivated first, so GetComponentInChildren, which skips inactive objects
        // by default, finds the brick's collider rather than one on the field.
        collider = GetComponentInChildren<Collider>();

        Invoke("SetBrickOn", startTime);
    }

    void SetBrickOn()
    {
        field.SetActive(true);
        collider.enabled = false;
        Invoke("SetBrickOff", timeOn);
    }

    void SetBrickOff()
    {
        field.SetActive(false);
        collider.enabled = true;
        Invoke("SetBrickOn", timeOff);
    }
}
