// Stand-in for the engine's UI toolkit (not its code): a choice among options; each option is shown by the
// component its factory makes, and the player picks one by that component's text.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Dropdown<T> : UiComponent
    {
        private readonly Func<T, int, bool, UiComponent> m_optionFactory;
        private readonly List<T> m_options = new List<T>();
        private Action<T, int> m_onValueChanged;
        private int m_selected = -1;

        public Dropdown(Func<T, int, bool, UiComponent> optionFactory)
        {
            m_optionFactory = optionFactory;
        }

        public override string DisplayValue => m_selected >= 0 ? optionText(m_selected) : "";
        public override bool IsSettable => true;

        public Dropdown<T> SetOptions(IEnumerable<T> options)
        {
            m_options.Clear();
            m_options.AddRange(options);
            return this;
        }

        public Dropdown<T> OnValueChanged(Action<T, int> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        public override void SetFromText(string value)
        {
            int index = Enumerable.Range(0, m_options.Count).FirstOrDefault(i => string.Equals(optionText(i), value, StringComparison.OrdinalIgnoreCase), -1);
            if (index < 0)
                throw new ArgumentException($"No option '{value}'; options: {string.Join(", ", Enumerable.Range(0, m_options.Count).Select(optionText))}.");
            m_selected = index;
            m_onValueChanged?.Invoke(m_options[index], index);
        }

        private string optionText(int index)
        {
            UiComponent shown = m_optionFactory(m_options[index], index, true);
            return shown.DisplayText ?? shown.ChildComponents.Select(c => c.DisplayText).FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? m_options[index]?.ToString();
        }
    }
}
