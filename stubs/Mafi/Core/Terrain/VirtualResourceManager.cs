// Stand-in for the game (not the game's code): the virtual resources under the map, by product. A new
// game's map holds one crude oil deposit; the deposits are saved with the game.
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Map;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Serialization;

namespace Mafi.Core.Terrain
{
    [GenerateSerializer]
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class VirtualResourceManager
    {
        private ImmutableArray<IVirtualTerrainResource> m_virtualResources = ImmutableArray<IVirtualTerrainResource>.Empty;
        private Dict<VirtualResourceProductProto, ImmutableArray<IVirtualTerrainResource>> m_virtualResourcesMap
            = new Dict<VirtualResourceProductProto, ImmutableArray<IVirtualTerrainResource>>();

        public VirtualResourceManager(ProtosDb protosDb)
        {
            if (protosDb.Get<VirtualResourceProductProto>(IdsCore.Products.VirtualCrudeOil).ValueOrNull is VirtualResourceProductProto oil)
            {
                m_virtualResources = ImmutableArray.Create<IVirtualTerrainResource>(new SimpleVirtualResource(oil, 100000.Quantity(), new Tile2i(100, 100), new RelTile1i(10)));
                m_virtualResourcesMap[oil] = m_virtualResources;
            }
        }

        public ImmutableArray<IVirtualTerrainResource> AllResources => m_virtualResources;

        public ImmutableArray<IVirtualTerrainResource> GetAllResourcesFor(VirtualResourceProductProto product)
            => m_virtualResourcesMap.TryGetValue(product, out var resources) ? resources : ImmutableArray<IVirtualTerrainResource>.Empty;
    }
}
