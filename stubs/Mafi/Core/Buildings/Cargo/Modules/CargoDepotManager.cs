// Stand-in for the game (not the game's code): cargo depots, and the cargo ships found and repaired
// for them.
using Mafi.Serialization;

namespace Mafi.Core.Buildings.Cargo.Modules
{
    public class CargoDepotManager
    {
        public int CargoShipsFound { get; private set; }
        public int CargoShipsRepaired { get; private set; }

        public void ReportNewCargoShipFound(int count) => CargoShipsFound += count;

        public void ReportNewCargoShipRepaired(int count) => CargoShipsRepaired += count;

        public static void Serialize(CargoDepotManager value, BlobWriter writer) => writer.WriteGeneric(value);

        public static CargoDepotManager Deserialize(BlobReader reader) => reader.ReadGenericAs<CargoDepotManager>();
    }
}
