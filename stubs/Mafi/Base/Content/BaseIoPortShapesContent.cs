// Stand-in for the base game's content (not the game's code), run first (BaseMod runs by name): the port shapes, by the character
// that stands for them in layouts.
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    public class BaseIoPortShapesContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            add(registrator, Ids.IoPortShapes.FlatConveyor, '#', CountableProductProto.ProductType);
            add(registrator, Ids.IoPortShapes.LooseMaterialConveyor, '~', LooseProductProto.ProductType);
            add(registrator, Ids.IoPortShapes.Pipe, '@', FluidProductProto.ProductType);
            add(registrator, Ids.IoPortShapes.MoltenMetalChannel, '\'', new ProductType(typeof(ProductProto)));
            add(registrator, Ids.IoPortShapes.Shaft, '|', new ProductType(typeof(ProductProto)));
        }

        private static void add(ProtoRegistrator registrator, Proto.ID id, char layoutChar, ProductType allowed)
            => registrator.PrototypesDb.Add(new IoPortShapeProto(id, new Proto.Str(id.Value), layoutChar, allowed));
    }
}
