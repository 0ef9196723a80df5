/*
 * Lets the user edit a float setting as text, with a ValidationIndicator beside the field. Each
 * edit is parsed using the invariant culture. If the setting has a range, the value is checked
 * against it, and it is then compared with a baseline captured at construction. Only numbers that
 * parse and fall within range reach the callback. MarkAsSaved moves the baseline to the setting's
 * current value and clears the modified mark.
 */
using System;
using System.Globalization;
using Mafi;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Component;

namespace COIExtended.Core.UserInterface.Components
{
    /// <summary>
    /// Float field with validation - for channel speeds, etc.
    /// </summary>
    public class ValidatedFloatField : Row
    {
        private readonly TextField m_input;
        private readonly ValidationIndicator m_indicator;
        
        private readonly COIExtended.Core.UserSettings.ModSettingFloat m_setting;
        private readonly Action<float>? m_onValueChanged;
        private float m_originalValue;
        private bool m_isModified;

        public ValidatedFloatField(COIExtended.Core.UserSettings.ModSettingFloat setting, Action<float>? onValueChanged)
        {
            m_setting = setting;
            m_onValueChanged = onValueChanged;
            // This is the baseline for the modified check, and it moves only when MarkAsSaved
            // runs.
            m_originalValue = setting.Value;

            this.AlignItemsCenter().Gap(4.px());

            // Input
            m_input = new TextField()
                .Text(setting.Value.ToString("F2", CultureInfo.InvariantCulture))
                .SelectAllOnFocus()
                .ForFieldSetMaxWidth(150.px());

            // Validation indicator
            m_indicator = new ValidationIndicator();

            Add(m_input, m_indicator);

            // Validate on input
            m_input.OnValidateInput((c) => char.IsDigit(c) || c == '.' || c == '-');
            // The character filter above allows only digits, '.' and '-', so text such as "-",
            // "1.2.3" or an empty string still arrives here and is reported as an invalid number
            // format.
            m_input.OnValueChanged(OnInputChanged);
        }

        private void OnInputChanged(string value)
        {
            // Parsing uses the invariant culture, matching the '.' decimal separator accepted as input.
            if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float newValue))
            {
                // A tolerance of 0.001 absorbs float rounding. For example, with a baseline of
                // 2.50, typing 2.5004 counts as unmodified, while 2.502 counts as modified.
                m_isModified = Math.Abs(newValue - m_originalValue) > 0.001f;

                // Validate
                if (m_setting.HasRange && (newValue < m_setting.MinValue || newValue > m_setting.MaxValue))
                {
                    // An out-of-range value only shows the error, and the callback is skipped, so
                    // the caller never receives it.
                    string rangeMsg = $"Value must be between {m_setting.MinValue:F2} and {m_setting.MaxValue:F2}";
                    m_indicator.SetState(ValidationState.Invalid, rangeMsg);
                }
                else if (m_isModified)
                {
                    m_indicator.SetState(ValidationState.Modified);
                    m_onValueChanged?.Invoke(newValue);
                }
                else
                {
                    m_indicator.SetState(ValidationState.Valid);
                    // The callback also fires when the value matches the baseline again. For
                    // example, typing 2.7 and then 2.50 with a baseline of 2.50 fires it both
                    // times.
                    m_onValueChanged?.Invoke(newValue);
                }
            }
            else
            {
                m_indicator.SetState(ValidationState.Invalid, "Invalid number format");
            }
        }

        public void MarkAsSaved()
        {
            // The new baseline is read from the setting itself rather than from the typed text.
            m_originalValue = m_setting.Value;
            m_isModified = false;
            m_indicator.SetState(ValidationState.Valid);
        }
    }
}
