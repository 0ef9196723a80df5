// Stand-in for the game's fleet (not the game's code): armor that adds hit points and protection
// to a hull; holds what it was given.
using Mafi.Core.Economy;

namespace Mafi.Core.Fleet
{
    public class UpgradeHullProto : FleetEntityPartProto
    {
        public readonly AssetValue Value;
        public readonly UpgradableIntProto ExtraHp;
        public readonly UpgradableIntProto ArmorPercent;
        public readonly FleetEntityGfx Graphics;

        public UpgradeHullProto(ID id, string name, AssetValue value, UpgradableIntProto extraHp, UpgradableIntProto armorPercent, FleetEntityGfx graphics)
            : base(id, new Str(name))
        {
            Value = value;
            ExtraHp = extraHp;
            ArmorPercent = armorPercent;
            Graphics = graphics;
        }
    }
}
