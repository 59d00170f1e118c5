using UnityEngine;

/// Generic implementation of power ups.
[RequireComponent(typeof(Rigidbody), typeof(Collider), typeof(AudioSource))]
public class PowerUpBase : MonoBehaviour
{
    public float DropSpeed = 5f;
    AudioSource audio;

    private void Awake()
    {
       // Added in Awake and removed in OnDestroy, so the list holds only live power-ups.
       GameManager.ListOfPowerUps.Add(this);
    }
    // Sets up the audio source of the power up
    private void Start()
    {
        audio = GetComponent<AudioSource>();
        // Volume is read from the "Sound" key (default 0.5) once, so later setting changes don't
        // reach existing power-ups.
        audio.volume = SaveManager.Get("Sound", 0.5f);
        audio.playOnAwake = false;
    }

    protected virtual void Update()
    {
        // Falls along +z at DropSpeed units per second, independent of frame rate.
        transform.position += new Vector3(0, 0, DropSpeed) * Time.deltaTime;
    }

    /// Catches the event of a power up hitting a paddle or a deadzone below.
    public virtual void OnTriggerEnter(Collider other)
    {
        // trigger pickup of powerup
        if (other.GetComponent<Paddle>())
        {
            // Only the collider's own object is checked for a Paddle, while subclasses search its
            // parents.
            GameManager.Instance.PlayPowerupSound();
            OnPickup(other);
            // Hide the power up
            GetComponent<Collider>().enabled = false;
            // Hidden now, because the Destroy called in OnPickup waits until frame end.
            foreach (var renderer in GetComponentsInChildren<Renderer>())
            {
                renderer.enabled = false;
            }
        }

        // powerup went out the bottom
        else if (other.name == "Bottom" || other.name == "Bottom2")
        {
            // Matched by object name, so renamed bottom colliders leave power-ups alive.
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        GameManager.ListOfPowerUps.Remove(this);
    }

    /// Destroys the power up object on the event of picking it up.
    protected virtual void OnPickup(Collider other)
    {
        // Subclasses call this first, then apply their effect in the same frame.
        Destroy(gameObject);
    }
}
