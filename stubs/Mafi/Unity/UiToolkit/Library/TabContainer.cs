// Stand-in for the engine's UI toolkit (not its code): tabs; a button a tab, and the content of the
// selected one shown (the first, until the player presses another tab's button).
using System;
using System.Collections.Generic;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class TabContainer : Column
    {
        private readonly Row m_tabButtons = new Row();
        private readonly List<(ButtonText Button, UiComponent Content)> m_tabs = new List<(ButtonText, UiComponent)>();

        public TabContainer()
        {
            Add(m_tabButtons);
        }

        public TabContainer Add(string iconPath, LocStrFormatted title, UiComponent content)
        {
            var button = new ButtonText(title);
            button.OnClick(() => SelectTab(content));
            m_tabButtons.Add(button);
            m_tabs.Add((button, content));
            Add(content);
            SelectTab(m_tabs[0].Content);
            return this;
        }

        /// <summary>Adds a tab at the index (at the end when none is given).</summary>
        public TabContainer AddTab(LocStrFormatted title, UiComponent content, string iconPath = null, LocStrFormatted? tooltip = null,
            bool isScrollable = false, bool isEnabled = true, int? index = null)
        {
            var button = new ButtonText(title);
            button.OnClick(() => SelectTab(content));
            if (tooltip.HasValue)
                button.TooltipText = tooltip.Value.Value;
            int at = Math.Min(index ?? m_tabs.Count, m_tabs.Count);
            m_tabButtons.Insert(at, button);
            m_tabs.Insert(at, (button, content));
            Add(content);
            SelectTab(m_tabs[0].Content);
            return this;
        }

        public TabContainer Add(LocStrFormatted title, string iconPath, UiComponent content, Scroll scroll) => AddTab(title, content, iconPath);

        public bool ContainsTab(UiComponent content) => m_tabs.Exists(t => t.Content == content);

        public IEnumerable<UiComponent> GetAllTabs() => m_tabs.ConvertAll(t => t.Content);

        public void SelectTab(UiComponent content)
        {
            foreach (var (button, tabContent) in m_tabs)
            {
                button.Selected(tabContent == content);
                tabContent.Visible(tabContent == content);
            }
        }
    }
}
