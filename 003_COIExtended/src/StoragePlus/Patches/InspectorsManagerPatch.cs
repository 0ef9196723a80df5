/*
 * Harmony prefix on the InspectorsManager constructor that drops StoragePlus from the mod list the
 * constructor receives.
 */
using System;
using System.Linq;
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.World;
using Mafi.Unity.Ui;
using HarmonyLib;
using Mafi.Core.Buildings.Storages;

namespace COIExtended.StoragePlus.Patches {
    [HarmonyPatch]
    [HarmonyPatchCategory("InspectorManagerPatch")]
    public class InspectorsManagerPatch {
        [HarmonyPatch(
            typeof(InspectorsManager),
            MethodType.Constructor,
            new Type[]{
                typeof(AllImplementationsOf<IMod>),
                typeof(Mafi.Unity.Audio.AudioDb),
                typeof(Mafi.Unity.InputControl.CursorPickingManager),
                typeof(DependencyResolver),
                typeof(Mafi.Unity.UiStatic.Cursors.CursorManager),
                typeof(Mafi.Unity.IUnityInputMgr),
            }
        )]
        [HarmonyPrefix]
        public static void Prefix(ref AllImplementationsOf<IMod> allMods) {
            Type myModType = typeof(StoragePlus);
            // Matches on exact runtime type, so only StoragePlus objects are dropped and all other
            // mods keep their order.
            IMod[] modCopy = allMods.Implementations
                .Where(mod => mod.GetType() != myModType)
                .ToArray();
            // Built by reflection with the filtered array as its sole constructor argument;
            // assigning the ref parameter makes the original constructor receive this list.
            allMods = Activator.CreateInstance(typeof(AllImplementationsOf<IMod>), new object[] { modCopy }) as AllImplementationsOf<IMod>;
        }
    }
}
