// Stand-in for the game (not the game's code): the virtual resources under the map, by product.
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Map;
using Mafi.Core.Products;

namespace Mafi.Core.Terrain
{
    public class VirtualResourceManager
    {
        private ImmutableArray<IVirtualTerrainResource> m_virtualResources = ImmutableArray<IVirtualTerrainResource>.Empty;
        private Dict<VirtualResourceProductProto, ImmutableArray<IVirtualTerrainResource>> m_virtualResourcesMap
            = new Dict<VirtualResourceProductProto, ImmutableArray<IVirtualTerrainResource>>();

        public ImmutableArray<IVirtualTerrainResource> AllResources => m_virtualResources;

        public ImmutableArray<IVirtualTerrainResource> GetAllResourcesFor(VirtualResourceProductProto product)
            => m_virtualResourcesMap.TryGetValue(product, out var resources) ? resources : ImmutableArray<IVirtualTerrainResource>.Empty;
    }
}
