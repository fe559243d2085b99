// Stand-in for Unity's UI: UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and TMPro,
// with only the members that the scripts call. Nothing is drawn; the start shows the texts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToList())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class InputField : Behaviour
    {
        string m_Text = "";

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>A change fires onValueChanged, also when code sets it.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                value ??= "";
                if (m_Text == value)
                    return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>A newly selected field is focused from the next frame on, as Unity activates it then.</summary>
        public bool isFocused => Engine.focused == this;

        public void Select()
        {
            Engine.selected = this;
            foreach (ISelectHandler handler in gameObject.GetComponents().OfType<ISelectHandler>().ToList())
                handler.OnSelect(new BaseEventData());
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
