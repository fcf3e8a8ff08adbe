// Stand-in for Unity UI (UnityEngine.UI): graphics and controls keep their values; nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class Selectable : UnityEngine.EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        float v;
        /// <summary>
        /// This clamps to a fixed 0..1, where Unity's Slider clamps to its minValue and maxValue.
        /// </summary>
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class Shadow : UnityEngine.EventSystems.UIBehaviour { }

    public class Outline : Shadow { }
}
