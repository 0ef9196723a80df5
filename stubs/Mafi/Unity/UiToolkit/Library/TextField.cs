// Stand-in for the engine's UI toolkit (not its code): a text input; the player types, then presses Return.
using System;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class TextField : UiComponent, IComponentWithText
    {
        private string m_text = "";
        private Action<string> m_onValueChanged;
        private Action m_onReturn;
        private Action<string> m_onEditEnd;
        private Func<char, bool> m_isValidChar;
        public string PlaceholderText;

        public override string DisplayValue => m_text;
        public override bool IsSettable => true;

        public string GetText() => m_text;

        /// <summary>Sets the text without firing callbacks (as code does, not the player).</summary>
        public TextField Text(string text)
        {
            m_text = text ?? "";
            return this;
        }

        public void SetValue(LocStrFormatted text) => Text(text.Value);

        public TextField OnValueChanged(Action<string> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        /// <summary>Sets the text without firing callbacks (as code does, not the player).</summary>
        public TextField Value(LocStrFormatted text) => Text(text.Value);

        /// <summary>The callback for each change; the flag (whether to wait for a pause in typing) changes nothing here.</summary>
        public TextField OnValueChanged(Action<string> onValueChanged, bool delayed) => OnValueChanged(onValueChanged);

        /// <summary>Called with the text when the player ends the edit (Return or leaving the field).</summary>
        /// <summary>Keeps the text equal to the getter, observed on itself.</summary>
        public TextField ObserveValue(Func<LocStrFormatted> value)
        {
            Observe(value).Do(v => Text(v.Value));
            return this;
        }

        public TextField OnEditEnd(Action<string> onEditEnd)
        {
            m_onEditEnd = onEditEnd;
            return this;
        }

        /// <summary>The hint shown in the empty field; the host shows it as the field's label.</summary>
        public TextField Placeholder(LocStrFormatted placeholder)
        {
            PlaceholderText = placeholder.Value;
            LabelText ??= placeholder.Value;
            return this;
        }

        public TextField OnReturn(Action onReturn)
        {
            m_onReturn = onReturn;
            return this;
        }

        public TextField MarkAsError(bool isError, LocStrFormatted message = default)
        {
            ErrorText = isError ? message.Value ?? "" : null;
            return this;
        }

        public TextField SelectAllOnFocus(bool selectAll = true) => this;
        public TextField ClearFocusOnEscape() => this;
        public TextField ForFieldSetMaxWidth(Px width) => this;
        public TextField ForFieldSetMinWidth(Px width) => this;

        /// <summary>Takes only the characters the filter accepts; others typed are dropped.</summary>
        public TextField OnValidateInput(Func<char, bool> isValid)
        {
            m_isValidChar = isValid;
            return this;
        }

        public TextField NumericOnly() => OnValidateInput(c => char.IsDigit(c) || c == '-');

        /// <summary>Shows the percent as its text, without firing callbacks.</summary>
        public TextField Value(Percent value) => Text(value.ToString());

        /// <summary>The value typed (each change fires OnValueChanged), then submitted with Return.</summary>
        public override void SetFromText(string value)
        {
            if (m_isValidChar != null)
                value = new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(value, m_isValidChar)));
            m_text = value;
            m_onValueChanged?.Invoke(value);
            m_onReturn?.Invoke();
            m_onEditEnd?.Invoke(value);
        }
    }
}
