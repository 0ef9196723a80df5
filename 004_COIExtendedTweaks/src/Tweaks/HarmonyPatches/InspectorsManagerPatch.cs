/*
 * The prefix is bound to one constructor overload, picked by its exact parameter list.
 */
using System;
using System.Linq;
using HarmonyLib;
using Mafi;
using Mafi.Core.Mods;
using Mafi.Unity;
using Mafi.Unity.Audio;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.UiStatic.Cursors;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches;

/// <summary>
///     We patch the constructor of InspectorsManager to remove our own mod
///     from the list of mods it receives.
/// </summary>
[HarmonyPatch]
[HarmonyPatchCategory("InspectorManagerPatch")]
public class InspectorsManagerPatch {
    [HarmonyPatch(typeof(InspectorsManager),
                  MethodType.Constructor,
                  [
                      typeof(AllImplementationsOf<IMod>),
                      typeof(AudioDb),
                      typeof(CursorPickingManager),
                      typeof(DependencyResolver),
                      typeof(CursorManager),
                      typeof(IUnityInputMgr)
                  ])]
    [HarmonyPrefix]
    public static void Prefix(ref AllImplementationsOf<IMod> allMods) {
        var myModType = typeof(TweaksExtended);
        // The comparison uses exact types, so a subclass of TweaksExtended would stay in the list.
        IMod[] otherMods = [.. allMods.Implementations.Where(mod => mod.GetType() != myModType)];
        // A new AllImplementationsOf<IMod> is built through Activator, with the filtered array as
        // its only argument. Assigning it to the ref parameter makes the constructor receive the
        // filtered list instead of the original.
        allMods = Activator.CreateInstance(typeof(AllImplementationsOf<IMod>), new object[] { otherMods }) as
                      AllImplementationsOf<IMod>;
    }
}
