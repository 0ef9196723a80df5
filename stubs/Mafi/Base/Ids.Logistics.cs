// Stand-in for the base game's ids (not the game's code): the base ids that Logistics reads.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Trains
        {
            public static readonly EntityProto.ID WagonT1Unit = new EntityProto.ID("WagonT1Unit");
            public static readonly EntityProto.ID WagonT1Fluid = new EntityProto.ID("WagonT1Fluid");
            public static readonly EntityProto.ID WagonT1Loose = new EntityProto.ID("WagonT1Loose");
        }

        public static partial class TrainTracks
        {
            public static readonly StaticEntityProto.ID TrainStationUnit = new StaticEntityProto.ID("TrainStationUnit");
            public static readonly StaticEntityProto.ID TrainStationFluid = new StaticEntityProto.ID("TrainStationFluid");
            public static readonly StaticEntityProto.ID TrainStationLoose = new StaticEntityProto.ID("TrainStationLoose");
        }


        public static partial class ToolbarCategories
        {
            public static readonly Proto.ID Transports = new Proto.ID("Transports");
        }

    }
}
