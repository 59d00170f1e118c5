using UnityEngine;

public class NApletManager : MonoBehaviour
{
    public static NApletManager Instance { get; private set; }

    public GameObject[] Panels;

    private void Awake()
    {
        Instance = this;
    }

    // Shows the given panel and hides the others; null hides them all.
    public void ShowPanel(GameObject panel)
    {
        foreach (var p in Panels)
        {
            p.SetActive(p == panel);
        }
    }
}
