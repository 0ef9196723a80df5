// Stand-in for the engine's UI toolkit (not its code): the row at the bottom of a panel.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class PanelFooterRow : Row
    {
        public PanelFooterRow BodyAdd(Action<Row> style, params UiComponent[] children)
        {
            Add(style);
            Add(children);
            return this;
        }
    }
}
