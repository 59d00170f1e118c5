// Plain stand-in for the engine's UI and event system; not the real engine.
namespace UnityEngine
{
    public class RectTransform : Component { public Rect rect { get; set; } }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text { get; set; } = ""; public Color color { get; set; } = Color.white; }
    public class Image : MonoBehaviour { public Color color { get; set; } = Color.white; public float fillAmount { get; set; } = 1f; }
    public class Selectable : MonoBehaviour { public bool interactable { get; set; } = true; }
    public class Button : Selectable { }

    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : MonoBehaviour
    {
        public RectTransform rectTransform => GetComponent<RectTransform>();
        public Vector2 spacing { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public virtual void CalculateLayoutInputHorizontal() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        void OnEnable() => current = this;
        /// <summary>
        /// Clears current even if another EventSystem is still enabled, whereas the engine hands
        /// current to one that remains.
        /// </summary>
        void OnDisable() { if (ReferenceEquals(current, this)) current = null; }
    }
}
