/*
 * Runs a Harmony prefix before the InspectorsManager constructor and replaces the mod list it
 * receives with one that leaves out the Logistics mod. The patch belongs to the category that
 * Logistics.Initialize applies through PatchCategory.
 */
using HarmonyLib;
using Mafi;
using Mafi.Core.Mods;
using Mafi.Unity;
using Mafi.Unity.Audio;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.UiStatic.Cursors;
using System;
using System.Linq;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches {
    [HarmonyPatch]
    [HarmonyPatchCategory("InspectorManagerPatch")]
    public class InspectorsManagerPatch {
        [HarmonyPatch(typeof(InspectorsManager), MethodType.Constructor)]
        [HarmonyPatch(new Type[] { typeof(AllImplementationsOf<IMod>), typeof(AudioDb), typeof(CursorPickingManager), typeof(DependencyResolver), typeof(CursorManager), typeof(IUnityInputMgr) })]
        [HarmonyPrefix]
        public static void Prefix(ref AllImplementationsOf<IMod> allMods) {
            // Remove logistics mod from the mods passed to the inspectors manager
            Type myModType = typeof(Logistics.Logistics);
            // Filters by exact runtime type, so any other mod passes through in its original
            // order.
            IMod[] copy = allMods.Implementations.Where(mod => mod.GetType() != myModType).ToArray();
            // Builds the new list by reflection, passing the filtered array as its single
            // constructor argument; because the parameter is ref, the constructor receives this
            // replacement.
            allMods = (Activator.CreateInstance(typeof(AllImplementationsOf<IMod>), new object[] { copy }) as AllImplementationsOf<IMod>);
        }
    }
}
