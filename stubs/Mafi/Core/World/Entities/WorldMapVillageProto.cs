// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Economy;
using Mafi.Core.Prototypes;
using Mafi.Core.World.Contracts;
using Mafi.Core.World.QuickTrade;

namespace Mafi.Core.World.Entities
{
    /// <summary>A prototype of a settlement on the world map that trades with the player.</summary>
    public class WorldMapVillageProto : WorldMapEntityProto
    {
        public readonly struct ProductToLend
        {
            public readonly ProductQuantity Product;

            public ProductToLend(ProductQuantity product) { Product = product; }
        }

        public readonly int PopsAdoption;
        public readonly int StartingReputation;
        public readonly Upoints BaseProductivity;
        public readonly Func<int, AssetValue> BefriendCostPerLevel;
        public readonly ImmutableArray<QuickTradePairProto> QuickTrades;
        public readonly ImmutableArray<ContractProto> Contracts;
        public readonly ImmutableArray<ProductToLend> ProductsToLend;
        /// <summary>The highest reputation the player can reach with the village.</summary>
        public readonly int MaxReputation;

        public WorldMapVillageProto(Proto.ID id, Str strings, int popsAdoption, int startingReputation, Upoints baseProductivity,
            Func<int, AssetValue> befriendCostPerLevel, ImmutableArray<QuickTradePairProto> quickTrades, ImmutableArray<ContractProto> contracts,
            ImmutableArray<ProductToLend> productsToLend, Gfx gfx, int maxReputation = 0)
            : base(id, strings, gfx)
        {
            PopsAdoption = popsAdoption;
            StartingReputation = startingReputation;
            BaseProductivity = baseProductivity;
            BefriendCostPerLevel = befriendCostPerLevel;
            QuickTrades = quickTrades;
            Contracts = contracts;
            ProductsToLend = productsToLend;
            MaxReputation = maxReputation;
        }
    }
}
