// Stand-in for the engine's UI toolkit (not its code): tabs; a button a tab, and the content of the
// selected one shown (the first, until the player presses another tab's button).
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
