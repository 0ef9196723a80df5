// Stand-in for the engine's UI toolkit (not its code): a panel with a title and a body.
using System;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class PanelWithHeader : UiComponent
    {
        public readonly Column Body = new Column();

        public PanelWithHeader(LocStrFormatted title = default)
        {
            DisplayText = title.Value;
            Add(Body);
        }

        public PanelWithHeader Title(LocStrFormatted title, LocStrFormatted tooltip = default)
        {
            DisplayText = title.Value;
            TooltipText = tooltip.Value;
            return this;
        }

        public PanelWithHeader BodyGap(Px gap) => this;

        /// <summary>Starts folded; the body still shows its values to the host.</summary>
        public PanelWithHeader Collapsed() => this;

        public PanelWithHeader Collapsed(bool isCollapsed) => this;

        public PanelWithHeader TitleTooltip(LocStrFormatted tooltip)
        {
            TooltipText = tooltip.Value;
            return this;
        }

        public void SetVisible(bool isVisible) => IsShown = isVisible;

        public PanelWithHeader BodyAdd(params UiComponent[] children)
        {
            Body.Add(children);
            return this;
        }

        public PanelWithHeader BodyAdd(Action<Column> style, params UiComponent[] children)
        {
            Body.Add(style);
            Body.Add(children);
            return this;
        }
    }
}
