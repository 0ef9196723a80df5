using System;
using HarmonyLib;
using Mafi;
using Mafi.Localization;
using Mafi.Unity;

namespace COIExtended.Core.Harmony.UserInterface;

[HarmonyPatch(typeof(Mafi.Unity.MainMenu.NewGame.NewGameWindow))]
[HarmonyPatchCategory("NewGameWindowPatch")]
public static class NewGameWindowConstructorPatch
{
    [HarmonyPatch(MethodType.Constructor, new System.Type[]
    {
        typeof(Mafi.Unity.MainMenu.NewGame.NewGameConfigForUi),
        typeof(System.Action)
    })]
    [HarmonyPostfix]
    // Postfix performs the tab insertion AFTER the original constructor has run and
    // the m_tabContainer field has been initialized.
    public static void Postfix(Mafi.Unity.MainMenu.NewGame.NewGameWindow __instance)
    {
        // Access the tab container via reflection (private field)
        var tabContainer = __instance.UniversalGetPrivateProperty<Mafi.Unity.UiToolkit.Library.TabContainer>("m_tabContainer");
        // If the private field cannot be read, the window is left without the extra tabs.
        if (tabContainer == null) return;

        // Ensure map settings window is initialised before we attempt to read
        // its content (so it is ready for display when the tab activates).
        if (COIExtended.Core.UserInterface.World.MapSettingsWindow.CurrentInstance == null)
        {
            // The shared instance is created here so that the duplicate check and the second tab
            // use the same object.
            COIExtended.Core.UserInterface.World.MapSettingsWindow.CreateNewInstance();
        }

        // The map-settings instance already being present means both tabs were added before, so
        // nothing is added again.
        if (tabContainer.ContainsTab(COIExtended.Core.UserInterface.World.MapSettingsWindow.CurrentInstance)) return;

        // Add the mod settings tab first.
        tabContainer.AddTab(
            "Mod Settings".AsLoc(),
            new COIExtended.Core.UserInterface.ModSettingsTab(gameWasLoaded: false),
            null,
            null,
            false,
            true,
            1
        );

        // Now insert the RWG (Map Settings) tab, passing the existing CurrentInstance
        // so it is not re-created.
        tabContainer.AddTab(
            "RWG Options".AsLoc(),
            COIExtended.Core.UserInterface.World.MapSettingsWindow.CurrentInstance,
            "Assets/Unity/UserInterface/WorldMap/Village.svg",
            "RWG Added by COIExtended".AsLoc(),
            false,
            true,
            2
        );
    }
}
