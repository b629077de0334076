// Stand-in for Unity: UI components (UnityEngine.UI, TextMeshPro), events and the event system's pointer interfaces,
// only with the members the game's scripts call. They keep their state; the host prints it. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added while a scene is built are the inspector's (persistent): as in Unity, RemoveAllListeners
    // removes only the ones added by scripts.
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase copy();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            (Engine.loading ? this.persistent : this.listeners).Add(call);
        }

        public void RemoveAllListeners()
        {
            this.listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in this.persistent.Concat(this.listeners).ToArray())
            {
                call(arg0);
            }
        }

        internal override UnityEventBase copy()
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)this.MemberwiseClone();
            copy.persistent = new List<UnityAction<T0>>(this.persistent);
            copy.listeners = new List<UnityAction<T0>>(this.listeners);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly UnityEvent<bool> calls = new UnityEvent<bool>();

        public void AddListener(UnityAction call)
        {
            this.calls.AddListener(unused => call());
        }

        public void RemoveAllListeners()
        {
            this.calls.RemoveAllListeners();
        }

        public void Invoke()
        {
            this.calls.Invoke(true);
        }

        internal override UnityEventBase copy()
        {
            return new UnityEvent(this.calls);
        }

        public UnityEvent()
        {
        }

        private UnityEvent(UnityEvent<bool> calls)
        {
            this.calls = (UnityEvent<bool>)calls.copy();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; private set; } = new UnityEvent();

        public bool IsInteractable()
        {
            // Parent canvas groups are not consulted here, whereas Unity also requires them to
            // allow interaction.
            return this.interactable && this.enabled;
        }
    }

    public class Slider : Behaviour
    {
        private float current;

        // As in Unity, a new value is announced to the slider's listeners.
        public UnityEvent<float> onValueChanged { get; private set; } = new UnityEvent<float>();

        public float value
        {
            get
            {
                return this.current;
            }
            set
            {
                // The value is stored without clamping or rounding here, while Unity clamps it to
                // the slider's range, 0 to 1 by default, and rounds it when whole numbers are set.
                if (this.current != value)
                {
                    this.current = value;
                    this.onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class EventTrigger : Behaviour
    {
        public List<Entry> triggers { get; set; } = new List<Entry>();

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
    }
}

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object
    {
    }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; }
        public bool autoSizeTextContainer { get; set; }
        public UnityEngine.Vector4 margin { get; set; }
    }
}
