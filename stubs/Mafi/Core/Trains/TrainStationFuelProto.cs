// Stand-in for the game's trains (not the game's code): a station module that refuels locomotives;
// holds what it was given and the fuels added to it.
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Trains
{
    public class TrainStationFuelProto : StaticEntityProto
    {
        public readonly EntityCosts Costs;
        public readonly TrainTrackTrajectoryData Trajectory;
        public readonly Duration RefuelDelay;
        public readonly Electricity Power;
        public Lyst<ProductQuantity> Fuels { get; } = new Lyst<ProductQuantity>();

        /// <summary>
        /// The additional animations are dropped here, and the nested Gfx passes on only the cost
        /// prefab and categories; the game's station keeps the rest.
        /// </summary>
        public TrainStationFuelProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, TrainTrackTrajectoryData trajectory,
            Duration refuelDelay, Electricity power, ImmutableArray<AnimationParams> additionalAnimations, Gfx gfx)
            : base(id, strings, layout, gfx)
        {
            Costs = costs;
            Trajectory = trajectory;
            RefuelDelay = refuelDelay;
            Power = power;
        }

        public void AddFuel(ProductQuantity fuel) => Fuels.Add(fuel);

        public new class Gfx : LayoutEntityProto.Gfx
        {
            public Gfx(ImmutableArray<string> railPrefabs, Option<string> gfxSuffix, float railOffset, ImmutableArray<ToolbarEntryData> categories,
                string prefabForCost, string buildingIfUnfinishedOption, bool hideRails, bool useSingleTracksRailsInsteadOfModels,
                string extraPrefabToInstantiate, ImmutableArray<string> animationsToHideWhenFinished)
                : base(prefabForCost, categories) { }
        }
    }
}
