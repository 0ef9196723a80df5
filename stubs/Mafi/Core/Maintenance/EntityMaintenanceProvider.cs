// Stand-in for the game's maintenance of one entity (not the game's code): broken or not.
namespace Mafi.Core.Maintenance
{
    public class EntityMaintenanceProvider : IEntityMaintenanceProvider
    {
        public MaintenanceStatus Status { get; set; }

        public bool CanWork() => !Status.IsBroken;
    }
}
