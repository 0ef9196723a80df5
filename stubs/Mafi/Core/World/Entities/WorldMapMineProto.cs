// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Core;
using Mafi.Core.Population;
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.Entities
{
    /// <summary>A prototype of a world map mine.</summary>
    public class WorldMapMineProto : WorldMapEntityProto
    {
        /// <summary>What the mine yields each production step.</summary>
        public readonly ProductQuantity Product;
        public readonly Duration ProductionInterval;
        public readonly Upoints BaseProductivity;
        public readonly UpointsCategoryProto WorkersCategory;
        public readonly EntityCosts BaseEntityCosts;
        public readonly Func<int, EntityCosts> UpgradeCostsPerLevel;
        public readonly int TilesForFirstLevel;
        public readonly Quantity Deposit;

        public Duration ProductionDuration => ProductionInterval;
        public ProductQuantity ProducedProductPerStep => Product;
        /// <summary>How much the deposit holds; none when it never runs out.</summary>
        public Quantity? QuantityAvailable => Deposit.IsPositive ? Deposit : (Quantity?)null;
        public string IconPath => Graphics?.IconPath;

        public WorldMapMineProto(Proto.ID id, Str strings, ProductQuantity product) : base(id, strings) { Product = product; }

        public WorldMapMineProto(Proto.ID id, Str strings, ProductQuantity product, Duration productionInterval, Upoints baseProductivity,
            UpointsCategoryProto workersCategory, EntityCosts baseEntityCosts, Func<int, EntityCosts> upgradeCostsPerLevel,
            int tilesForFirstLevel, Quantity deposit, Gfx gfx)
            : base(id, strings, gfx)
        {
            Product = product;
            ProductionInterval = productionInterval;
            BaseProductivity = baseProductivity;
            WorkersCategory = workersCategory;
            BaseEntityCosts = baseEntityCosts;
            UpgradeCostsPerLevel = upgradeCostsPerLevel;
            TilesForFirstLevel = tilesForFirstLevel;
            Deposit = deposit;
        }
    }
}
