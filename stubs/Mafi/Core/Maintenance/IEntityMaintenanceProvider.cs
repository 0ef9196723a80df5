// Stand-in for the game's maintenance of one entity (not the game's code).
namespace Mafi.Core.Maintenance
{
    public interface IEntityMaintenanceProvider
    {
        MaintenanceStatus Status { get; }

        /// <summary>Whether maintenance lets the entity work (it is not broken).</summary>
        bool CanWork();
    }
}
