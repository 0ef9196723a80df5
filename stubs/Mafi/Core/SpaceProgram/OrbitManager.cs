// Stand-in for the game's orbit manager (not the game's code): what rockets may carry. The stand-in
// game allows no cargo of its own; only the mods add some.
using System.Runtime.CompilerServices;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.SpaceProgram
{
    public class OrbitManager
    {
        private readonly ProtosDb m_protosDb;

        public OrbitManager(ProtosDb protosDb)
        {
            m_protosDb = protosDb;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImmutableArray<ProductProto> GetAllAllowedCargo() => ImmutableArray<ProductProto>.Empty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanRocketDeliverCargo(ProductQuantity pq) => false;
    }
}
