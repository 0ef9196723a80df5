/*
 * Defines a window with no content of its own, sized to the new-game window's maximum width and
 * 720 pixels tall. A nested controller is registered globally under every type it implements and
 * shows the window when Open is called.
 */
using Mafi;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.MainMenu.NewGame;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Component;
using UnityEngine;

namespace COIExtended.Core.UserInterface;
internal class ModSettingsWindow : Window {
    public ModSettingsWindow() : base("Mod Settings Deprecated".AsLoc(), false) {
        this.WindowSize(NewGameWindow.MAX_WIDTH, 720.px());
    }

    [GlobalDependency(RegistrationMode.AsEverything)]
    public class Controller : WindowController<ModSettingsWindow>, IHotReloadUi {
        readonly ShortcutsManager m_shortcutsManager;

        public Controller(ControllerContext controllerContext, ShortcutsManager shortcutsManager) : base(controllerContext, ControllerConfig.Menu) {
            m_shortcutsManager = shortcutsManager;
        }

        /// <summary>
        /// Public entry point that other code uses to show this window through the controller's
        /// inherited activation.
        /// </summary>
        public void Open() {
            ActivateSelf();
        }

        public void DisposeForHotReload() {
        }
    }
}
