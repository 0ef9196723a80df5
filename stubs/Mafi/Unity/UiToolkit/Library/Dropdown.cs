// Stand-in for the engine's UI toolkit (not its code): a choice among options; each option is shown by the
// component its factory makes (listed as the dropdown's floater, as when it is open), and the player picks
// one by that component's text.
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
        private readonly Column m_optionsList = new Column();
        private Action<T, int> m_onValueChanged;
        private int m_selected = -1;

        public Dropdown(Func<T, int, bool, UiComponent> optionFactory)
        {
            m_optionFactory = optionFactory;
            Floater = () =>
            {
                m_optionsList.SyncAll();
                return m_optionsList;
            };
        }

        public override string DisplayValue => m_selected >= 0 ? optionText(m_selected) : "";
        public override bool IsSettable => true;

        public T SelectedValue => m_selected >= 0 ? m_options[m_selected] : default;

        /// <summary>Sets the options; each one's component is made once, here.</summary>
        public Dropdown<T> SetOptions(IEnumerable<T> options) => SetOptions(options.ToArray());

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dropdown<T> SetOptions(T[] options)
        {
            T selected = SelectedValue;
            bool hadSelection = m_selected >= 0;
            m_options.Clear();
            m_options.AddRange(options);
            m_optionsList.Clear();
            for (int i = 0; i < m_options.Count; i++)
                m_optionsList.Add(m_optionFactory(m_options[i], i, true));
            m_selected = hadSelection ? m_options.IndexOf(selected) : -1;
            return this;
        }

        public Dropdown<T> OnValueChanged(Action<T, int> onValueChanged)
        {
            m_onValueChanged = onValueChanged;
            return this;
        }

        /// <summary>Selects the option equal to the value (none if no option is); fires the callback if asked.</summary>
        public Dropdown<T> SetValue(T value, bool notify = true)
        {
            m_selected = m_options.IndexOf(value);
            if (notify && m_selected >= 0)
                m_onValueChanged?.Invoke(value, m_selected);
            return this;
        }

        /// <summary>Selects the option at the index, without firing the callback.</summary>
        public void SetValueIndex(int index) => m_selected = index < m_options.Count ? index : -1;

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
            UiComponent shown = m_optionsList.ChildComponents[index];
            return shown.DisplayText ?? shown.ChildComponents.Select(c => c.DisplayText).FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? m_options[index]?.ToString();
        }
    }
}
