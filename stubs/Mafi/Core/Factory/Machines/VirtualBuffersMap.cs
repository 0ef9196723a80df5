// Stand-in for the game's machines (not the game's code): the virtual buffer providers, by product.
using System.Collections.Generic;
using Mafi.Core.Products;

namespace Mafi.Core.Factory.Machines
{
    public class VirtualBuffersMap
    {
        public readonly Dictionary<ProductProto, IVirtualBufferProvider> Providers = new Dictionary<ProductProto, IVirtualBufferProvider>();

        public VirtualBuffersMap(IVirtualBufferProvider[] providers)
        {
            foreach (IVirtualBufferProvider provider in providers)
                foreach (ProductProto product in provider.ProvidedProducts)
                    Providers[product] = provider;
        }
    }
}
