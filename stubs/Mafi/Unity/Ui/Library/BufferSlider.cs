// Stand-in for the game's UI (not the game's code): a slider over a buffer, in steps of whole percents;
// the player's move goes to its callback.
using System;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Products;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class BufferSlider : UiComponent
    {
        private readonly int m_max;
        private int m_value;
        private Action<int> m_onValueChanged;

        public BufferSlider OppositeSlider { get; set; }

        public bool Enabled
        {
            get => IsEnabled;
            set => IsEnabled = value;
        }

        public BufferSlider(bool isEnabled, bool isInverted, bool showValue, LocStr label, int max)
        {
            IsEnabled = isEnabled;
            LabelText = label.TranslatedString;
            m_max = max;
        }

        public override string DisplayValue => $"{m_value}%";
        public override bool IsSettable => true;

        public BufferSlider StyleAsBeltLimit() => this;
        public BufferSlider StyleAsTruckImport() => this;
        public BufferSlider StyleAsTruckExport() => this;
        public BufferSlider ProductIcon(ProductProto product) => this;

        public BufferSlider OnValueChanged(Action<int> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        /// <summary>Sets the position without firing the callback (as code does, not the player).</summary>
        public BufferSlider Value(int percent, Quantity capacity)
        {
            m_value = percent;
            return this;
        }

        /// <summary>The player's move, to the nearest step of LogisticsBuffer.SingleStep.</summary>
        public override void SetFromText(string value)
        {
            int step = Math.Max(1, LogisticsBuffer.SingleStep.ToIntPercentRounded());
            m_value = Math.Clamp((int)Math.Round(int.Parse(value.TrimEnd('%')) / (double)step, MidpointRounding.AwayFromZero) * step, 0, m_max);
            m_onValueChanged?.Invoke(m_value);
        }
    }
}
