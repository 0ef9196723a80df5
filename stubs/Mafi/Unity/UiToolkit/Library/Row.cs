// Stand-in for the engine's UI toolkit (not its code): children side by side.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Row : UiComponent
    {
        public Row(Px? gap = null) { }

        public Row(Outer? outer, Inner? inner, Px? gap) { }

        /// <summary>Applies a style to the row (nothing is rendered, so it only runs it).</summary>
        /// <summary>Adds the children; returns the row, so more can be chained.</summary>
        public new Row Add(params UiComponent[] children)
        {
            base.Add(children);
            return this;
        }

        public Row Add(Action<Row> style)
        {
            style(this);
            return this;
        }
    }
}
