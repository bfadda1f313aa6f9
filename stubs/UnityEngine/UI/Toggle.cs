/*
 * Stand-in for UnityEngine.UI.Toggle: setting isOn to a new value fires onValueChanged.
 */
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_isOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_isOn; }
            // Unlike Unity's Toggle, this stub has no toggle group, so any value is accepted as
            // given.
            set
            {
                if (m_isOn != value)
                {
                    m_isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
