// Stand-in for the game's fleet (not the game's code): a ship engine; holds what it was given.
using Mafi.Core.Economy;

namespace Mafi.Core.Fleet
{
    /// <summary>
    /// Copies each argument into a field; extraBattleScore also becomes the base part's
    /// BattleScore.
    /// </summary>
    public class FleetEnginePartProto : FleetEntityPartProto
    {
        public readonly AssetValue Value;
        public readonly Fix32 Speed;
        public Fix32 DistancePerFuel { get; private set; }
        public readonly Quantity FuelCapacity;
        public readonly int ExtraBattleScore;
        public readonly FleetEntityGfx Graphics;

        public FleetEnginePartProto(ID id, Str strings, AssetValue value, Fix32 speed, Fix32 distancePerFuel, Quantity fuelCapacity,
            int extraBattleScore, FleetEntityGfx graphics)
            : base(id, strings, extraBattleScore)
        {
            Value = value;
            Speed = speed;
            DistancePerFuel = distancePerFuel;
            FuelCapacity = fuelCapacity;
            ExtraBattleScore = extraBattleScore;
            Graphics = graphics;
        }
    }
}
