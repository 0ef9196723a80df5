/*
 * A postfix on the SettingsWindow constructor adds a Mod Settings tab, built with gameWasLoaded
 * set to true, to the window's private m_tabContainer. The container is read by reflection. If the
 * field is missing, holds something other than a TabContainer, or already contains a
 * ModSettingsTab, the postfix logs and returns without adding a tab. Any exception is logged with
 * its stack trace and swallowed, so the window still opens, only without the tab.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using COIExtended.Core.UserInterface;
using Mafi;
using Mafi.Collections;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.InputControl.GameMenu.Settings;

namespace COIExtended.Core.Harmony.UserInterface;

/// <summary>
/// These patches take effect only when the SettingsWindowPatch category is applied.
/// </summary>
[HarmonyPatch(typeof(SettingsWindow))]
[HarmonyPatchCategory("SettingsWindowPatch")]
public static class SettingsWindowPatch
{
    // Label for the tab (appears in the tab header)
    private const string MOD_SETTINGS_TAB_LABEL = "Mod Settings";

    /// <summary>
    /// Harmony targets the constructor overload with exactly these three parameter types.
    /// </summary>
    [HarmonyPatch(MethodType.Constructor, new System.Type[]
    {
        typeof(Mafi.Unity.IMain),
        typeof(Mafi.Unity.InputControl.Messages.ITutorialProgressCleaner),
        typeof(Mafi.Option<Mafi.Unity.InputControl.ShortcutsManager>)
    })]
    [HarmonyPostfix]
    public static void Constructor_Postfix(SettingsWindow __instance)
    {
        try
        {
            // Get the tab container from SettingsWindow using reflection
            var tabContainerField = typeof(SettingsWindow).GetField(
                "m_tabContainer",
                BindingFlags.NonPublic | BindingFlags.Instance
            );

            if (tabContainerField == null)
            {
                Log.Error("[SettingsWindowPatch] Could not find m_tabContainer field");
                return;
            }

            // The as-cast turns a value of the wrong type into null, so a null field and a
            // mismatched type take the same branch below.
            var tabContainer = tabContainerField.GetValue(__instance) as TabContainer;

            if (tabContainer == null)
            {
                Log.Error("[SettingsWindowPatch] m_tabContainer is null or wrong type");
                return;
            }

            // Check if our tab was already added (avoid duplicate tabs)
            if (TabAlreadyExists(tabContainer))
            {
                Log.Info("[SettingsWindowPatch] Mod Settings tab already exists, skipping");
                return;
            }

            // Create and add the mod settings tab
            var modSettingsTab = new COIExtended.Core.UserInterface.ModSettingsTab(gameWasLoaded: true);

            tabContainer.Add(
                MOD_SETTINGS_TAB_LABEL.AsLoc(),
                "Assets/Unity/UserInterface/General/Working128.png",
                modSettingsTab,
                Scroll.Scrollable
            );

            Log.Info("[SettingsWindowPatch] Successfully added Mod Settings tab");
        }
        catch (Exception ex)
        {
            Log.Error(
                $"[SettingsWindowPatch] Failed to add Mod Settings tab: {ex.Message}"
            );
            Log.Error(
                $"[SettingsWindowPatch] Stack trace: {ex.StackTrace}"
            );
        }
    }

    /// <summary>
    /// Any ModSettingsTab instance counts, whoever added it. If enumerating the tabs throws, the
    /// method returns false, so the caller goes on to add a tab.
    /// </summary>
    private static bool TabAlreadyExists(TabContainer tabContainer)
    {
        try
        {
            // Try to find any tab that's a ModSettingsTab
            foreach (var component in tabContainer.GetAllTabs())
            {
                if (component is COIExtended.Core.UserInterface.ModSettingsTab)
                {
                    return true;
                }
            }
            return false;
        }
        catch (Exception ex)
        {
            Log.Warning(
                $"[SettingsWindowPatch] Exception checking for existing tab: {ex.Message}"
            );
            return false;
        }
    }
}
