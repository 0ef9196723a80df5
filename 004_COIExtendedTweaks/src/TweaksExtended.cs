using HarmonyLib;
using Mafi;
using Mafi.Base;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Unity;
using COIExtended.Tweaks.Downgrader;

namespace COIExtended.Tweaks;

/// <summary>
///     The Tweaks mod: applies its Harmony patches and registers the downgrader. Its windows,
///     HUD button and inspector are global dependencies that the game constructs.
/// </summary>
public sealed class TweaksExtended : IMod {
    public readonly Harmony HarmonyInstance;
    public string Name => "COIExtended-Tweaks";
    public int Version => 107;
    public bool IsUiOnly => false;

    public Option<IConfig> ModConfig { get; }

    public TweaksExtended(CoreMod coreMod, BaseMod baseMod, UnityMod unityMod) {
        HarmonyInstance = new Harmony("COIExtended.Tweaks");
        // Applied here, before the game builds InspectorsManager and WeatherController. Each name
        // must match the category attribute on its patch class in this assembly.
        foreach (string category in new[] { "InspectorManagerPatch", "GameSpeedPatches", "FreeCameraZoomPatch",
                                            "UnlimitedMiningAreaPatch", "UnlimitedTowerAreaPatch", "WeatherControllerPatch" }) {
            HarmonyInstance.PatchCategory(typeof(TweaksExtended).Assembly, category);
        }
    }

    public void RegisterPrototypes(ProtoRegistrator registrator) {
        registrator.RegisterData<DowngraderInit>();
    }

    public void RegisterDependencies(DependencyResolverBuilder depBuilder, ProtosDb protosDb, bool gameWasLoaded) {
        depBuilder.RegisterDependency<DowngraderManager>().AsSelf();
    }

    public void EarlyInit(DependencyResolver resolver) {
    }

    public void Initialize(DependencyResolver resolver, bool gameWasLoaded) {
    }
}
