// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using Mafi.Core;
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.Entities
{
    /// <summary>A prototype of a world map mine.</summary>
    public class WorldMapMineProto : WorldMapEntityProto
    {
        /// <summary>What the mine yields each production step.</summary>
        public readonly ProductQuantity Product;

        public WorldMapMineProto(Proto.ID id, Str strings, ProductQuantity product) : base(id, strings) { Product = product; }
    }
}
