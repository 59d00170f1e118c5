using UnityEngine;
using UnityEngine.UI;

/// Full-screen image that flashes opaque and fades out over fadeTime seconds.
public class ScreenFlash : MonoBehaviour
{
    public float fadeTime = 0.5f;
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    private void Update()
    {
        var color = image.color;
        color.a = Mathf.MoveTowards(color.a, 0f, Time.deltaTime / fadeTime);
        image.color = color;
    }

    public void Flash()
    {
        var color = image.color;
        color.a = 1f;
        image.color = color;
    }
}
