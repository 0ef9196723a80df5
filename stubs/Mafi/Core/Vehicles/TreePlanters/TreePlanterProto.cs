// Stand-in for the game's vehicles (not the game's code): a prototype of a tree planter; holds
// what it was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.PathFinding;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles.TreePlanters
{
    public class TreePlanterProto : DrivingEntityProto
    {
        public readonly ProductProto SaplingProduct;
        public readonly Quantity SaplingCapacity;
        public readonly Timings PlantingTimings;

        public TreePlanterProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }

        /// <summary>
        /// Only the sapling product, sapling capacity and timings are kept here, and the nested Gfx
        /// keeps only the prefab and icon paths; the game's planter keeps the other arguments too.
        /// </summary>
        public TreePlanterProto(ID id, Str strings, RelTile3f size, EntityCosts costs, int workers, DrivingData drivingData,
            RotatingCabinDriverProto cabinDriver, Option<FuelTankProto> fuelTank, RelTile1f plantingRange, Timings timings,
            Duration plantingDuration, ProductProto saplingProduct, Quantity saplingCapacity, VehiclePathFindingParams pathFindingParams,
            ImmutableArray<ThicknessTilesF> disruption, Duration durationToBuild, Option<string> nextTier, Gfx graphics)
            : base(id, strings, costs, durationToBuild, fuelTank)
        {
            SaplingProduct = saplingProduct;
            SaplingCapacity = saplingCapacity;
            PlantingTimings = timings;
        }

        public readonly struct Timings
        {
            public readonly Duration PlantingDuration;
            public readonly Duration PrepareDuration;

            public Timings(Duration plantingDuration, Duration prepareDuration)
            {
                PlantingDuration = plantingDuration;
                PrepareDuration = prepareDuration;
            }
        }

        public class Gfx
        {
            public readonly string PrefabPath;
            public readonly string IconPath;

            public Gfx(string prefabPath, string iconPath, RelTile2f frontContactPoints, RelTile2f rearContactPoints,
                ImmutableArray<DynamicEntityDustParticlesSpec> dustParticles, Option<string> exhaust, string engineSound, string movementSound,
                string baseSubmodel, string leftTrack, string rightTrack, string treeSubmodelsPrefix, int treesCount, RelTile1f treeSpacing,
                RelTile1f treeHeight, string idleAnimation, string plantingAnimation)
            {
                PrefabPath = prefabPath;
                IconPath = iconPath;
            }
        }
    }
}
