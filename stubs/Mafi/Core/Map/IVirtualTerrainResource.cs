// Stand-in for the game's virtual resources (not the game's code): a resource under the ground.
using Mafi.Core.Products;

namespace Mafi.Core.Map
{
    public interface IVirtualTerrainResource
    {
        VirtualResourceProductProto Product { get; }
    }
}
