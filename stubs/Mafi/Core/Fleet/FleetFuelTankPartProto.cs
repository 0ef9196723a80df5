// Stand-in for the game's fleet (not the game's code): a ship's extra fuel tank.
using Mafi.Core.Economy;

namespace Mafi.Core.Fleet
{
    public class FleetFuelTankPartProto : FleetEntityPartProto
    {
        public readonly AssetValue Value;
        public readonly Quantity ExtraFuelCapacity;
        public readonly FleetEntityGfx Graphics;

        public FleetFuelTankPartProto(ID id, string name, AssetValue value, Quantity extraFuelCapacity, FleetEntityGfx graphics)
            : base(id, new Str(name))
        {
            Value = value;
            ExtraFuelCapacity = extraFuelCapacity;
            Graphics = graphics;
        }
    }
}
