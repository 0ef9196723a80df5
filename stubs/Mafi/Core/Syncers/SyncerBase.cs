// Stand-in for the game (not the game's code): an observer of values that a UI component keeps in step.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Core.Syncers
{
    /// <summary>Keeps the state of UI values in step with the simulation: runs its action when an observed value changes.</summary>
    public class SyncerBase
    {
        protected readonly UiComponent Owner;
        protected readonly Func<object>[] Getters;
        private Action<object[]> m_action;
        private object[] m_last;

        protected SyncerBase(UiComponent owner, Func<object>[] getters)
        {
            Owner = owner;
            Getters = getters;
        }

        protected Func<object>[] With(Func<object> getter) => Getters.Append(getter).ToArray();

        protected void Register(Action<object[]> action)
        {
            m_action = action;
            Owner.AddSyncer(this);
        }

        /// <summary>Reads the observed values and runs the action if one changed (always the first time).</summary>
        /// <returns>Whether the action ran.</returns>
        public bool Sync()
        {
            object[] values = Getters.Select(g => g()).ToArray();
            if (m_last != null && values.SequenceEqual(m_last))
                return false;
            m_last = values;
            m_action(values);
            return true;
        }
    }
}
