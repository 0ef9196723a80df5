/*
 * Registers one machine prototype, a ladle furnace, by running a single machine proto builder
 * chain that ends in BuildAndAdd. The chain sets the furnace's cost, a 4 MW power draw with boost
 * disabled, its toolbar categories, a six-row layout, its prefab and icon, two emission effects
 * and a play-once animation. The animation and the timed electrode emission are tied together
 * through the two durations computed first.
 */
namespace COIExtended.Core.Prototypes.Machines;

using Base = Mafi.Base;
using Ids = COIExtended.Core.Ids;
using Costs = COIExtended.Core.Costs;

using System.Runtime.CompilerServices;

using Mafi;
using Mafi.Base;

using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Mods;

/// <summary>
/// Implements IModData so that RegisterData can add the furnace to the registrator's prototypes.
/// </summary>
class ExtraFurnacesData : IModData {
    /// <inheritdoc/>
    public void RegisterData(ProtoRegistrator registrator) {
        //extra furnace
        Duration uploadDuration = 450.Keyframes();
        // The animation runs 450 keyframes and pauses at 450 - 170 = 280. The electrode emission
        // starts at pauseAt minus 2 seconds and lasts 5 seconds, so changing either value moves
        // the glow relative to the pause.
        Duration pauseAt = (450-170).Keyframes();
        
        // Each call configures the same builder, and only the final BuildAndAdd registers the
        // result. The layout rows are all the same width, with letter-marked ports on the left and
        // right edges around the bracketed tiles. Of the two emissions, the "Rods" one is timed
        // around the pause, while the "LadleFurnace" one stays on all the time with a fixed
        // colour.
        registrator.MachineProtoBuilder
                            .Start("Ladle furnace", Ids.Machines.LadleFurnace)
                            .Description("Advanced ladle furnace for secondary metallurgy, remelting recycled scrap and ingots with precise alloy additions to produce high-purity specialty metals like manganese steel and alnico magnets.\n\nUnlike the Arc Furnace's ore-based primary melting, it operates at lower energy costs with integrated stirring and casting for homogeneous alloys, unlocking durable battery casings and satellite components.")
                            .SetCost(Costs.Machines.LadleFurnace)
                            .SetElectricityConsumption(4.Mw())
                            .DisableBoost()
                            .SetCategories(Base.Ids.ToolbarCategories.Smelting_Iron)
                            .AddCategoriesNotUnlockedByThis(Base.Ids.ToolbarCategories.Smelting_Copper, Base.Ids.ToolbarCategories.Smelting_Glass, Base.Ids.ToolbarCategories.Smelting_Silicon, Base.Ids.ToolbarCategories.Smelting_Titanium)
                            .SetLayout(
                    "C#>[6][6][6][6][6][6][6][6][6]>~Y",
                    "F#>[2][7][7][6][6][6][6][4][3]>@Z",
                    "A~>[3][7][7][6][7][7][6][4][3]>'V",
                    "B~>[3][7][7][6][7][7][6][4][3]>'W",
                    "G@>[2][7][7][6][6][6][6][6][3]>#X",
                    "D@>[6][6][6][6][6][6][6][6][6]>@E")
                            .SetPrefabPath("Assets/Core/Buildings/LadleFurnace/LadleFurnace.prefab")
                            .AddEmissionParams(EmissionParams.Timed(ImmutableArray.Create("electrode"), "Rods", pauseAt-2.Seconds(), 5.Seconds(), emissionBaseIntensity:5f, startEmissionFrameNormalized:0.12f, stopEmissionFrameNormalized: 0.05f, emissionColorOpt: null))
                            .AddEmissionParams(EmissionParams.AllTime(ImmutableArray.Create("Object116", "liquid-B", "liquidA"), "LadleFurnace", emissionBaseIntensity:2.5f, startEmissionFrameNormalized: 1f, stopEmissionFrameNormalized:1f, emissionColorOpt: (ColorRgba)16545655))
                            .SetAnimationParams(AnimationParams.PlayOnceAndPauseAt((uploadDuration), Mafi.Core.Entities.Animations.AnimationWithPauseParams.Mode.ForwardAndBackward, atTime: pauseAt))
                            .EnableSemiInstancedRendering()
                            .SetCustomIconPath("Assets/Core/Icons/LadleFurnace.png")
                            .BuildAndAdd();

    }

}
