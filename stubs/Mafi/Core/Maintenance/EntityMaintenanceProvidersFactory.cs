// Stand-in for the game's maintenance (not the game's code): each maintained entity gets a provider
// of its own, not broken.
namespace Mafi.Core.Maintenance
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class EntityMaintenanceProvidersFactory : IEntityMaintenanceProvidersFactory
    {
        public IEntityMaintenanceProvider CreateFor(IMaintainedEntity entity) => new EntityMaintenanceProvider();
    }
}
