// Stand-in for the engine's UI toolkit (not its code): children one below the other.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Column : UiComponent
    {
        public Column(Px? gap = null) { }

        public Column(Outer? outer, Inner? inner, Px? gap) { }

        /// <summary>Applies a style to the column (nothing is rendered, so it only runs it).</summary>
        /// <summary>Adds the children; returns the column, so more can be chained.</summary>
        public new Column Add(params UiComponent[] children)
        {
            base.Add(children);
            return this;
        }

        public Column Add(Action<Column> style)
        {
            style(this);
            return this;
        }
    }
}
