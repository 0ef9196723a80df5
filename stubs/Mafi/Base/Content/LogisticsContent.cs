// Stand-in for the base game's content (not the game's code): the base protos that Logistics looks
// up, one plain proto for each id (an id another content class registers already is left to it).
using Mafi.Base.Prototypes.Trains;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Trains;

namespace Mafi.Base.Content
{
    public class LogisticsContent : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            void add(Proto proto)
            {
                if (db.Get(proto.Id).IsNone)
                    db.Add(proto);
            }
            add(new ResearchNodeProto(Ids.Research.ResearchLab5, Proto.CreateStr(Ids.Research.ResearchLab5, "Research Lab V")));
            add(new CargoWagonProto(Ids.Trains.WagonT1Unit, Proto.CreateStr(Ids.Trains.WagonT1Unit, "Unit wagon"), new Quantity(40)));
            add(new CargoWagonProto(Ids.Trains.WagonT1Fluid, Proto.CreateStr(Ids.Trains.WagonT1Fluid, "Fluid wagon"), new Quantity(60)));
            add(new CargoWagonProto(Ids.Trains.WagonT1Loose, Proto.CreateStr(Ids.Trains.WagonT1Loose, "Loose wagon"), new Quantity(60)));
            add(new TrainStationModuleProto(Ids.TrainTracks.TrainStationUnit, Proto.CreateStr(Ids.TrainTracks.TrainStationUnit, "Unit station module"), new Quantity(120), new Quantity(4)));
            add(new TrainStationModuleProto(Ids.TrainTracks.TrainStationFluid, Proto.CreateStr(Ids.TrainTracks.TrainStationFluid, "Fluid station module"), new Quantity(180), new Quantity(6)));
            add(new TrainStationModuleProto(Ids.TrainTracks.TrainStationLoose, Proto.CreateStr(Ids.TrainTracks.TrainStationLoose, "Loose station module"), new Quantity(180), new Quantity(6)));
        }
    }
}
