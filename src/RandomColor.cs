using UnityEngine;

/// Gives the renderer's material a random color.
public class RandomColor : MonoBehaviour
{
    private void Start()
    {
        // Reading .material makes a per-renderer copy, so other objects sharing the material keep
        // their colour.
        GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value);
    }
}
