// Stand-in for Unity's UI module: Selectable and the controls built on it (Button, Toggle, ToggleGroup, InputField, Slider, Scrollbar, Dropdown); state only.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private ToggleGroup m_Group;

        [SerializeField]
        private bool m_IsOn;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
        }

        /// <summary>
        /// Setting a new value raises onValueChanged; turning on switches off the other toggles of
        /// the group.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (m_IsOn && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        private List<Toggle> m_Toggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in m_Toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// The Text that shows what was typed; it is kept equal to text.
        /// </summary>
        public Text textComponent;

        public TouchScreenKeyboardType keyboardType;

        [SerializeField]
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                if (textComponent != null)
                {
                    textComponent.text = m_Text;
                }
            }
        }

        /// <summary>
        /// Every InputField of a scene shows its text in a Text child; one that comes without it
        /// (a placeholder) gets the child "Text" here.
        /// </summary>
        private void Awake()
        {
            if (textComponent == null)
            {
                GameObject child = new GameObject("Text");
                child.transform.SetParent(transform);
                textComponent = child.AddComponent<Text>();
                textComponent.text = m_Text;
            }
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class Dropdown : Selectable
    {
        public int value;
    }
}
