// Stand-in for the game's trains (not the game's code): a locomotive's fuel tank; holds what it was given.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Trains
{
    public class LocomotiveFuelTankProto : Proto
    {
        public readonly ProductProto Fuel;
        public readonly Option<ProductProto> Pollutant;
        public readonly Percent PollutionRatio;
        public readonly Quantity Capacity;
        public readonly Duration FuelBurnDelay;
        public readonly Duration RefuelDelay;

        /// <summary>
        /// The last three arguments are dropped in this stub; the game's tank keeps them.
        /// </summary>
        public LocomotiveFuelTankProto(ID id, ProductProto fuel, Option<ProductProto> pollutantOption, Percent pollutionRatio, Quantity capacity,
            Duration fuelBurnDelay, Duration refuelDelay, Quantity maxFuelConsumptionPerTick, Upoints unityPerFuel, Upoints maxUnity)
            : base(id, new Str(id.Value))
        {
            Fuel = fuel;
            Pollutant = pollutantOption;
            PollutionRatio = pollutionRatio;
            Capacity = capacity;
            FuelBurnDelay = fuelBurnDelay;
            RefuelDelay = refuelDelay;
        }

        public override string ToString() => $"{Capacity} {Fuel.Id}";
    }
}
