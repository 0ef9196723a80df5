// Stand-in for the engine's UI toolkit (not its code): a value shown in a box.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Display : UiComponent, IComponentWithStateColor, IComponentWithText
    {
        private DisplayState m_state;

        public void SetState(DisplayState state) => m_state = state.ApplyOn(this, m_state);

        /// <summary>How many digits it has room for (nothing is laid out).</summary>
        public Display MinDigits(int digits) => this;

        public void SetValue(LocStrFormatted text) => DisplayText = text.Value;

        public Display(LocStrFormatted text = default)
        {
            DisplayText = text.Value;
        }

        public Display Value(LocStrFormatted text)
        {
            DisplayText = text.Value;
            return this;
        }

        public Display Value(int value) => Value(new LocStrFormatted(value.ToString()));
        public Display Value(PartialQuantity value) => Value(new LocStrFormatted(value.ToString()));

        public Display Value(PartialQuantity value, int maxDecimals) => Value(new LocStrFormatted(value.Value.ToDouble().ToString("0." + new string('#', maxDecimals), System.Globalization.CultureInfo.InvariantCulture)));

        /// <summary>Keeps the value equal to the getter, observed on itself.</summary>
        public Display ObserveValue(System.Func<LocStrFormatted> value)
        {
            Observe(value).Do(v => Value(v));
            return this;
        }

        public Display Large() => this;

        /// <summary>Shown in the colour of a good state.</summary>
        public Display StatePositive() => this;
    }
}
