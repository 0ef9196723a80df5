// Stand-in for the base game's ids (not the game's code): the base ids that Core's content reads.
using Mafi.Core.Fleet;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Products
        {
            public static readonly ProductProto.ID Aluminum = new ProductProto.ID("Product_Aluminum");
            public static readonly ProductProto.ID Electronics3 = new ProductProto.ID("Product_Electronics3");
            public static readonly ProductProto.ID Electronics4 = new ProductProto.ID("Product_Electronics4");
            public static readonly ProductProto.ID MechanicalParts = new ProductProto.ID("Product_MechanicalParts");
            public static readonly ProductProto.ID Steel = new ProductProto.ID("Product_Steel");
            public static readonly ProductProto.ID TitaniumAlloy = new ProductProto.ID("Product_TitaniumAlloy");
        }

        public static partial class IoPortShapes
        {
            public static readonly Proto.ID FlatConveyor = new Proto.ID("FlatConveyor");
            public static readonly Proto.ID LooseMaterialConveyor = new Proto.ID("LooseMaterialConveyor");
            public static readonly Proto.ID Pipe = new Proto.ID("Pipe");
            public static readonly Proto.ID MoltenMetalChannel = new Proto.ID("MoltenMetalChannel");
            public static readonly Proto.ID Shaft = new Proto.ID("Shaft");
        }

        public static partial class Fleet
        {
            public static partial class Armor
            {
                public static readonly FleetEntityPartProto.ID ArmorT1 = new FleetEntityPartProto.ID("ArmorT1");
                public static readonly FleetEntityPartProto.ID ArmorT2 = new FleetEntityPartProto.ID("ArmorT2");
            }

            public static partial class Weapons
            {
                public static readonly FleetEntityPartProto.ID Gun1 = new FleetEntityPartProto.ID("Gun1");
                public static readonly FleetEntityPartProto.ID Gun1Rear = new FleetEntityPartProto.ID("Gun1Rear");
                public static readonly FleetEntityPartProto.ID Gun2 = new FleetEntityPartProto.ID("Gun2");
                public static readonly FleetEntityPartProto.ID Gun2Rear = new FleetEntityPartProto.ID("Gun2Rear");
                public static readonly FleetEntityPartProto.ID Gun3 = new FleetEntityPartProto.ID("Gun3");
                public static readonly FleetEntityPartProto.ID Gun3Rear = new FleetEntityPartProto.ID("Gun3Rear");
            }

            public static partial class Engines
            {
                public static readonly FleetEntityPartProto.ID EngineT1 = new FleetEntityPartProto.ID("EngineT1");
                public static readonly FleetEntityPartProto.ID EngineT2 = new FleetEntityPartProto.ID("EngineT2");
                public static readonly FleetEntityPartProto.ID EngineT3 = new FleetEntityPartProto.ID("EngineT3");
            }

            public static partial class Bridges
            {
                public static readonly FleetEntityPartProto.ID BridgeT1 = new FleetEntityPartProto.ID("BridgeT1");
                public static readonly FleetEntityPartProto.ID BridgeT2 = new FleetEntityPartProto.ID("BridgeT2");
                public static readonly FleetEntityPartProto.ID BridgeT3 = new FleetEntityPartProto.ID("BridgeT3");
            }

            public static partial class FuelTanks
            {
                public static readonly FleetEntityPartProto.ID FuelTankT1 = new FleetEntityPartProto.ID("FuelTankT1");
            }

            public static partial class Hulls
            {
                public static readonly FleetEntityHullProto.ID Patrol = new FleetEntityHullProto.ID("Patrol");
            }
        }
    }
}
