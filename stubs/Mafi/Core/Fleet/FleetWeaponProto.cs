// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using Mafi.Core.Economy;

namespace Mafi.Core.Fleet
{
    /// <summary>A prototype of a ship's gun.</summary>
    public class FleetWeaponProto : FleetEntityPartProto
    {
        public readonly AssetValue Value;
        public readonly int Damage;
        public readonly int Range;
        public readonly int ReloadRounds;
        public readonly int Accuracy;
        public readonly Percent HitChance;
        public readonly Percent HitChanceFar;
        public readonly int AmmoPerShot;
        public readonly FleetEntityGfx Graphics;

        public FleetWeaponProto(ID id, Str strings, int battleScore = 0) : base(id, strings, battleScore) { }

        public FleetWeaponProto(ID id, string name, AssetValue value, int damage, int range, int reloadRounds, int accuracy, Percent hitChance,
            Percent hitChanceFar, int ammoPerShot, FleetEntityGfx graphics)
            : base(id, new Str(name))
        {
            Value = value;
            Damage = damage;
            Range = range;
            ReloadRounds = reloadRounds;
            Accuracy = accuracy;
            HitChance = hitChance;
            HitChanceFar = hitChanceFar;
            AmmoPerShot = ammoPerShot;
            Graphics = graphics;
        }
    }
}
