// Stand-in for the engine's UI toolkit (not its code): a whole number picked on a range; the player
// sets it by its value, which fires its callbacks.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class SliderWithIncrements : UiComponent, IComponentWithStateColor
    {
        private int m_min;
        private int m_max = 10;
        private int m_value;
        private Action<int> m_onValueChanged;
        private Action<int> m_onValueChangedForPreview;
        private DisplayState m_state;

        public override string DisplayValue => $"{m_value} ({m_min} to {m_max})";
        public override bool IsSettable => true;

        public SliderWithIncrements Range(int min, int max)
        {
            m_min = min;
            m_max = max;
            m_value = Math.Clamp(m_value, min, max);
            return this;
        }

        /// <summary>Sets the value without firing callbacks (as code does, not the player).</summary>
        public SliderWithIncrements Value(int value)
        {
            m_value = Math.Clamp(value, m_min, m_max);
            return this;
        }

        public SliderWithIncrements OnValueChanged(Action<int> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        public SliderWithIncrements OnValueChangedForPreview(Action<int> onValueChanged)
        {
            m_onValueChangedForPreview = onValueChanged;
            return this;
        }

        public void SetState(DisplayState state) => m_state = state.ApplyOn(this, m_state);

        public override void SetFromText(string value)
        {
            m_value = Math.Clamp(int.Parse(value), m_min, m_max);
            m_onValueChangedForPreview?.Invoke(m_value);
            m_onValueChanged?.Invoke(m_value);
        }
    }
}
