// Stand-in for the game's New Game window (not the game's code): its tabs, the game's own two, and the
// game's main program, which the main menu hands it.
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
        private readonly IMain m_main;

        public NewGameWindow(NewGameConfigForUi config, Action onBack = null) : base(new LocStrFormatted("New Game"))
        {
            m_config = config;
            m_onBack = onBack;
            m_tabContainer.AddTab(new LocStrFormatted("Map"), new Column());
            m_tabContainer.AddTab(new LocStrFormatted("Game settings"), new Column());
            Body.Add(m_tabContainer);
        }

        public NewGameWindow(NewGameConfigForUi config, IMain main, Action onBack = null) : this(config, onBack)
        {
            m_main = main;
        }
    }
}
