// Stand-in for the engine's UI toolkit (not its code): an on/off switch; pressing it flips it and fires its callback.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Toggle : UiComponent
    {
        private bool m_isOn;
        private Action<bool> m_onValueChanged;

        public Toggle(bool isOn = false)
        {
            m_isOn = isOn;
        }

        public override string DisplayValue => m_isOn ? "on" : "off";
        public override bool IsClickable => true;
        public override bool IsSettable => true;

        public bool GetValue() => m_isOn;

        /// <summary>Sets the state without firing the callback (as code does, not the player).</summary>
        public Toggle Value(bool isOn)
        {
            m_isOn = isOn;
            return this;
        }

        public Toggle OnValueChanged(Action<bool> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        public override void Click() => setByPlayer(!m_isOn);

        public override void SetFromText(string value)
            => setByPlayer(value.Equals("on", StringComparison.OrdinalIgnoreCase) || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1");

        private void setByPlayer(bool isOn)
        {
            m_isOn = isOn;
            m_onValueChanged?.Invoke(isOn);
        }
    }
}
