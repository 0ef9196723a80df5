// Stand-in for the game (not the game's code): cargo depots, and the cargo ships found and repaired
// for them; the game tells the player of each, so the stand-in prints the counts.
using Mafi.Serialization;

namespace Mafi.Core.Buildings.Cargo.Modules
{
    public class CargoDepotManager
    {
        public int CargoShipsFound { get; private set; }
        public int CargoShipsRepaired { get; private set; }

        public void ReportNewCargoShipFound(int count)
        {
            CargoShipsFound += count;
            Log.Info($"Cargo ships found: {CargoShipsFound}.");
        }

        public void ReportNewCargoShipRepaired(int count)
        {
            CargoShipsRepaired += count;
            Log.Info($"Cargo ships repaired: {CargoShipsRepaired}.");
        }

        public static void Serialize(CargoDepotManager value, BlobWriter writer) => writer.WriteGeneric(value);

        public static CargoDepotManager Deserialize(BlobReader reader) => reader.ReadGenericAs<CargoDepotManager>();
    }
}
