// Stand-in for the game's ports (not the game's code): the shape of a port, by its layout character.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Ports.Io
{
    public class IoPortShapeProto : Proto
    {
        public readonly char LayoutChar;
        public readonly ProductType AllowedProductType;

        public IoPortShapeProto(ID id, Str strings, char layoutChar, ProductType allowedProductType) : base(id, strings)
        {
            LayoutChar = layoutChar;
            AllowedProductType = allowedProductType;
        }
    }
}
