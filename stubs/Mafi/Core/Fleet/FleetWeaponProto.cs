// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
namespace Mafi.Core.Fleet
{
    /// <summary>A prototype of a ship's gun.</summary>
    public class FleetWeaponProto : FleetEntityPartProto
    {
        public FleetWeaponProto(ID id, Str strings, int battleScore = 0) : base(id, strings, battleScore) { }
    }
}
