/*
 * Lets the user edit an integer setting as text, with a ValidationIndicator beside the field. Each
 * edit is parsed as an int, and if the setting has a range, the value is checked against it. The
 * value is then compared exactly with a baseline captured at construction, and only values that
 * parse and fall within range reach the callback. MarkAsSaved resets the baseline to the setting's
 * current value and shows the field as valid.
 */
using System;
using Mafi;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Component;

namespace COIExtended.Core.UserInterface.Components
{
    /// <summary>
    /// Int field with validation - range checking and visual feedback.
    /// </summary>
    public class ValidatedIntField : Row
    {
        private readonly TextField m_input;
        private readonly ValidationIndicator m_indicator;
        
        private readonly COIExtended.Core.UserSettings.ModSettingInt m_setting;
        private readonly Action<int>? m_onValueChanged;
        private int m_originalValue;
        private bool m_isModified;

        public ValidatedIntField(COIExtended.Core.UserSettings.ModSettingInt setting, Action<int>? onValueChanged)
        {
            m_setting = setting;
            m_onValueChanged = onValueChanged;
            // This baseline stays fixed until MarkAsSaved, so every keystroke is compared against
            // the last saved value.
            m_originalValue = setting.Value;

            this.AlignItemsCenter().Gap(4.px());

            // Input
            m_input = new TextField()
                .Text(setting.Value.ToString())
                .NumericOnly()
                .SelectAllOnFocus()
                .ForFieldSetMaxWidth(150.px());

            // Validation indicator
            m_indicator = new ValidationIndicator();

            Add(m_input, m_indicator);

            // Validate on input
            m_input.OnValueChanged(OnInputChanged);
        }

        private void OnInputChanged(string value)
        {
            // Parsing uses the current culture with integer styles. An empty field, a lone sign or
            // a number beyond the int range fails here and shows as an invalid format.
            if (int.TryParse(value, out int newValue))
            {
                // The comparison is exact. With a baseline of 40, typing 41 marks the field as
                // modified, and typing back to 40 clears the mark.
                m_isModified = newValue != m_originalValue;

                // Validate
                if (m_setting.HasRange && (newValue < m_setting.MinValue || newValue > m_setting.MaxValue))
                {
                    // A range failure shows this message, and the callback is not invoked for that
                    // value.
                    string rangeMsg = $"Value must be between {m_setting.MinValue} and {m_setting.MaxValue}";
                    m_indicator.SetState(ValidationState.Invalid, rangeMsg);
                }
                else if (m_isModified)
                {
                    m_indicator.SetState(ValidationState.Modified);
                    // Called for each accepted change while typing; returning to the original
                    // value calls it as well.
                    m_onValueChanged?.Invoke(newValue);
                }
                else
                {
                    m_indicator.SetState(ValidationState.Valid);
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
            // The baseline is taken from the setting rather than from the text, so later edits
            // compare against whatever was stored.
            m_originalValue = m_setting.Value;
            m_isModified = false;
            m_indicator.SetState(ValidationState.Valid);
        }
    }
}
