// Stand-in for the engine's UI toolkit (not its code): a panel with a title and a body.
using System;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class PanelWithHeader : UiComponent
    {
        public readonly Column Body = new Column();
        private Row m_header;

        /// <summary>The row of the title, for components shown beside it (made when first asked for).</summary>
        public Row Header
        {
            get
            {
                if (m_header == null)
                    Insert(0, m_header = new Row());
                return m_header;
            }
        }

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
