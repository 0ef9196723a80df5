// Stand-in for the game's core ids (not the game's code): the core ids that Core's content reads.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core
{
    public static partial class IdsCore
    {
        public static partial class Products
        {
            public static readonly ProductProto.ID Electricity = new ProductProto.ID("Product_Virtual_Electricity");
            public static readonly ProductProto.ID MechanicalPower = new ProductProto.ID("Product_Virtual_MechPower");
            public static readonly ProductProto.ID VirtualCrudeOil = new ProductProto.ID("Product_Virtual_CrudeOil");
        }

        public static partial class World
        {
            public static readonly EntityProto.ID Fleet = new EntityProto.ID("PlayerFleet");
        }

        public static partial class ToolbarCategories
        {
            public static readonly Proto.ID Terraforming = new Proto.ID("Terraforming");
        }

        public static partial class Transports
        {
            public static StaticEntityProto.ID GetZipperIdFor(Proto.ID portShapeId) => new StaticEntityProto.ID("Zipper_" + portShapeId.Value);

            public static StaticEntityProto.ID GetMiniZipperIdFor(Proto.ID portShapeId) => new StaticEntityProto.ID("MiniZipper_" + portShapeId.Value);
        }
    }
}
