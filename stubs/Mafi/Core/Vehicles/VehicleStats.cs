// Stand-in for the game's vehicles (not the game's code): how many vehicles of a kind there are.
namespace Mafi.Core.Vehicles
{
    public readonly struct VehicleStats
    {
        public readonly int Owned;

        public VehicleStats(int owned)
        {
            Owned = owned;
        }
    }
}
