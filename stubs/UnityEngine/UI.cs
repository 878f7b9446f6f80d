// Stand-in for Unity's UI package (UnityEngine.UI): the widgets that src/ binds, with their values.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour { }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Setting isOn raises no onValueChanged here, unlike Unity, which notifies listeners.
        /// </summary>
        public bool isOn;
    }

    public class Slider : MonoBehaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
