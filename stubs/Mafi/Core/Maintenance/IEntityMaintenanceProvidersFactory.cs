// Stand-in for the game's maintenance (not the game's code): makes the maintenance providers of entities.
namespace Mafi.Core.Maintenance
{
    public interface IEntityMaintenanceProvidersFactory
    {
        IEntityMaintenanceProvider CreateFor(IMaintainedEntity entity);
    }
}
