// Stand-in for the Unity engine's UI: buttons with their click events, texts, images, sliders,
// text effects, and the event system that tells whether the pointer is on a button.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        [field: SerializeField] public float value { get; set; }
    }

    public class Shadow : Behaviour
    {
        [field: SerializeField] public Vector2 effectDistance { get; set; }
    }

    public class Outline : Shadow { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        /// <summary>True while the host's click is on a button.</summary>
        public bool IsPointerOverGameObject() => Input.overUI;

        public bool IsPointerOverGameObject(int pointerId) => Input.overUI;
    }
}
