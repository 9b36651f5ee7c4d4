// Stand-in for Unity's UI package (UnityEngine.UI, not here): the components that src/ calls, with only the
// members it calls. Each gives its object a RectTransform. They keep their state; the host program shows it.
namespace UnityEngine.UI
{
    public class Image : Behaviour, IRect
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool preserveAspect;
    }

    public class Text : Behaviour, IRect
    {
        public string text = "";
    }

    public class Button : Behaviour, IRect
    {
        public bool interactable = true;
    }

    public class HorizontalLayoutGroup : Behaviour, IRect
    {
        public float spacing;
    }

    // As Unity's, the value stays between 0 and maxValue.
    public class Slider : Behaviour, IRect
    {
        float current, max = 1;
        public RectTransform fillRect;

        public float value { get => current; set => current = value < 0 ? 0 : value > max ? max : value; }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }
    }
}
