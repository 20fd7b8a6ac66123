// Stand-in for the Unity engine's UI (UnityEngine.UI: Text, Image, Slider, Button), its events
// (UnityEngine.Events) and event system (UnityEngine.EventSystems), and for TextMesh Pro (TMPro).
// Not Unity: state only, nothing is drawn; the host clicks buttons and moves sliders.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Color color = Color.white; }
    public class Button : Behaviour { public readonly UnityEvent onClick = new UnityEvent(); }

    public class Slider : Behaviour
    {
        float current;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>A change of value calls the wired handlers, as moving the slider does.</summary>
        public float value
        {
            get => current;
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        bool pointerOver;
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void Awake() => current = this;

        public bool IsPointerOverGameObject() => pointerOver;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        /// <summary>Host side: whether the pointer is over a UI object now.</summary>
        public void SetPointerOver(bool over) => pointerOver = over;
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour { public string text = ""; }
}
