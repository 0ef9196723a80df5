/*
 * Mod entry point that installs the storage patches and loosens storage limits. The constructor
 * enables three Harmony patch categories and sets the static LogisticsBuffer.SingleStep to one
 * percent. RegisterPrototypes then rewrites the transfer limit on every storage prototype, and the
 * other IMod hooks do nothing.
 */
using HarmonyLib;
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Game;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Serialization;
using Mafi.Unity;
using System.Linq;
using System.Reflection;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Menus;
using COIExtended.StoragePlus.Extensions;

namespace COIExtended.StoragePlus {
    public sealed class StoragePlus : IMod {
        public readonly Harmony HarmonyInstance;
        public string Name { get => "COIExtended-StoragePlus"; }
        public int Version { get => 107; }
        public bool IsUiOnly { get => false; }

        public Option<IConfig> ModConfig { get; }

        public StoragePlus(BaseMod baseMod, CoreMod coreMod, UnityMod unityMod) {
            HarmonyInstance = new Harmony("StoragePlus");
            // Each category string must exactly match the HarmonyPatchCategory attribute on a
            // patch class, or that patch is not applied.
            HarmonyInstance.PatchCategory("InspectorManagerPatch");
            HarmonyInstance.PatchCategory("StorageInitSelfPatch");
            HarmonyInstance.PatchCategory("StorageIsProductSupportedPatch");
            // If there is no public static SingleStep field, GetField returns null and the
            // assignment below is skipped without error.
            FieldInfo singleStep = typeof(LogisticsBuffer).GetField("SingleStep", BindingFlags.Static | BindingFlags.Public);
            singleStep?.SetValue(null, 1.Percent());
        }

        #region IMod Methods
        public void EarlyInit(DependencyResolver resolver) {
        }
        public void Initialize(DependencyResolver resolver, bool gameWasLoaded) {
        }
        public void RegisterDependencies(DependencyResolverBuilder depBuilder, ProtosDb protosDb, bool gameWasLoaded) {
        }

        public void RegisterPrototypes(ProtoRegistrator registrator) {
            ProtosDb protoDb = registrator.PrototypesDb;
            foreach (StorageBaseProto item in protoDb.All<StorageBaseProto>().ToLyst()) {
                // nameof passes the member names TransferLimit and TransferLimitDuration to the
                // SetField extension, so each storage's limit becomes the maximum quantity over a
                // one-tick duration.
                item.SetField(nameof(item.TransferLimit), Mafi.Quantity.MaxValue);
                item.SetField(nameof(item.TransferLimitDuration), Mafi.DurationExtensions.Ticks(1));
            }
        }
        #endregion
    }
}
