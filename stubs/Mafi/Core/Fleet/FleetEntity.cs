// Stand-in for the game's ship (not the game's code): a hull with the weapons and parts given.
using System.Linq;
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Fleet
{
    public class FleetEntity
    {
        public readonly FleetEntityHullProto Hull;
        public readonly ImmutableArray<FleetWeaponProto> Weapons;
        public readonly ImmutableArray<FleetEntityPartProto> Parts;

        public FleetEntity(FleetEntityHullProto hull, ImmutableArray<FleetWeaponProto> weapons, ImmutableArray<FleetEntityPartProto> parts)
        {
            Hull = hull;
            Weapons = weapons;
            Parts = parts;
        }

        /// <summary>The sum of what the hull, weapons and parts add.</summary>
        public int GetBattleScore() => Hull.BattleScore + Weapons.Sum(w => w.BattleScore) + Parts.Sum(p => p.BattleScore);

        public override string ToString() => $"{Hull.Id}[{string.Join(" ", Weapons.Concat(Parts).Select(p => p.Id.Value))}]";
    }
}
