// Stand-in for the game's maintenance state of an entity (not the game's code).
namespace Mafi.Core.Maintenance
{
    public readonly struct MaintenanceStatus
    {
        public readonly bool IsBroken;

        public MaintenanceStatus(bool isBroken) { IsBroken = isBroken; }
    }
}
