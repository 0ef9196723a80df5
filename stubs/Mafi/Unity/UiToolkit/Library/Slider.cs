// Stand-in for the engine's UI toolkit (not its code): a value picked on a range; setting it fires its callback.
using System;
using System.Globalization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Slider : UiComponent
    {
        private float m_value;
        private Action<float> m_onValueChanged;

        public override string DisplayValue => m_value.ToString(CultureInfo.InvariantCulture);
        public override bool IsSettable => true;

        public Slider OnValueChanged(Action<float> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        public override void SetFromText(string value)
        {
            m_value = float.Parse(value, CultureInfo.InvariantCulture);
            m_onValueChanged?.Invoke(m_value);
        }
    }
}
