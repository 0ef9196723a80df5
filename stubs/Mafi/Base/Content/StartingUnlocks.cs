// Stand-in for the base game (not the game's code): what the player has from the start of a game, as the
// game's first research gives it: the base storages and the products they store, and the first vehicles.
using System.Linq;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Prototypes;

namespace Mafi.Base.Content
{
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class StartingUnlocks
    {
        public StartingUnlocks(ProtosDb protosDb, UnlockedProtosDb unlockedProtosDb)
        {
            foreach (StorageProto storage in new[] { Ids.Buildings.StorageLoose, Ids.Buildings.StorageUnit }.Select(id => protosDb.GetOrThrow<StorageProto>(id)))
            {
                unlockedProtosDb.Unlock(storage);
                foreach (IProto product in storage.StorableProducts)
                    unlockedProtosDb.Unlock(product);
            }
            foreach (Proto.ID vehicle in new Proto.ID[] { Ids.Vehicles.TruckT1, Ids.Vehicles.TruckT2, Ids.Vehicles.TreePlanterT1 })
                unlockedProtosDb.Unlock(protosDb.GetOrThrow<Proto>(vehicle));
        }
    }
}
