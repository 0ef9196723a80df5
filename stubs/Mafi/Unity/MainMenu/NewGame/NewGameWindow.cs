// Stand-in for the game's New Game window (not the game's code): its tabs, the game's own two.
using System;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.MainMenu.NewGame
{
    public class NewGameWindow : Window
    {
        public static readonly Px MAX_WIDTH = new Px(1200);

        private readonly TabContainer m_tabContainer = new TabContainer();
        private readonly NewGameConfigForUi m_config;
        private readonly Action m_onBack;

        public NewGameWindow(NewGameConfigForUi config, Action onBack = null) : base(new LocStrFormatted("New Game"))
        {
            m_config = config;
            m_onBack = onBack;
            m_tabContainer.AddTab(new LocStrFormatted("Map"), new Column());
            m_tabContainer.AddTab(new LocStrFormatted("Game settings"), new Column());
            Body.Add(m_tabContainer);
        }
    }
}
