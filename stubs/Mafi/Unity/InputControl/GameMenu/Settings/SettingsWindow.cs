// Stand-in for the game's Settings window (not the game's code): its tabs, the game's own two.
using Mafi.Localization;
using Mafi.Unity.InputControl.Messages;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.InputControl.GameMenu.Settings
{
    public class SettingsWindow : Window
    {
        private readonly TabContainer m_tabContainer = new TabContainer();
        private readonly IMain m_main;

        public SettingsWindow(IMain main, ITutorialProgressCleaner tutorialProgressCleaner, Option<ShortcutsManager> shortcutsManager)
            : base(new LocStrFormatted("Settings"))
        {
            m_main = main;
            m_tabContainer.AddTab(new LocStrFormatted("General"), new Column());
            m_tabContainer.AddTab(new LocStrFormatted("Controls"), new Column());
            Body.Add(m_tabContainer);
        }
    }
}
