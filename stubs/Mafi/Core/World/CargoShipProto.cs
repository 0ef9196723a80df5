// Stand-in for the game's cargo ships (not the game's code): a cargo ship and the fuel it burns.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.World
{
    public class CargoShipProto : Proto
    {
        public readonly Quantity CargoCapacity;
        public readonly ProductProto Fuel;
        public readonly Quantity FuelPerTrip;

        public CargoShipProto(ID id, Str strings, Quantity cargoCapacity, ProductProto fuel, Quantity fuelPerTrip) : base(id, strings)
        {
            CargoCapacity = cargoCapacity;
            Fuel = fuel;
            FuelPerTrip = fuelPerTrip;
        }
    }
}
