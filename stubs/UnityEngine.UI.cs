// Stand-in for the engine's UI package (UnityEngine.UI): texts and buttons keep their state, and
// each visible change is a log line.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        [SerializeField] string _text = "";
        [SerializeField] Color _color = new Color(0, 0, 0);

        public string text
        {
            get => _text;
            set
            {
                if (_text != value)
                {
                    Engine.Log(gameObject, $"text of {name}: {value}");
                }
                _text = value;
            }
        }

        public Color color
        {
            get => _color;
            set
            {
                Engine.Log(gameObject, $"text of {name} coloured {value}");
                _color = value;
            }
        }
    }

    public class Button : Behaviour
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] bool _interactable = true;
        /// <summary>
        /// Null unless assigned, unlike Unity, whose Button always starts with an empty onClick
        /// event.
        /// </summary>
        public ButtonClickedEvent onClick;

        public bool interactable
        {
            get => _interactable;
            set
            {
                if (_interactable != value)
                {
                    Engine.Log(gameObject, $"button {name} {(value ? "enabled" : "disabled")}");
                }
                _interactable = value;
            }
        }
    }
}
