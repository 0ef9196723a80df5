/*
 * Handles three commands that change a fish farm entity: toggling bait use, choosing the fish
 * product for an output slot, and choosing the bait product. Each handler first looks up the farm
 * by id through the entities manager. It then runs its own checks and calls one mutator on the
 * farm before marking the command successful. When a lookup or check fails, the handler logs a
 * warning, sets an error result with the same text and returns without touching the farm.
 */
using System.Linq;
using Mafi;
using Mafi.Collections;
using Mafi.Core.Entities;
using Mafi.Core.Input;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm;

[GlobalDependency(RegistrationMode.AsEverything, false, false)]
internal class FishFarmCommandsProcessor : ICommandProcessor<FishFarmToggleBaitCmd>, ICommandProcessor<FishFarmSetBaitProductCmd>, ICommandProcessor<FishFarmSetFishTypeCmd>
{
    private readonly EntitiesManager m_entitiesManager;
    private readonly ProtosDb m_protosDb;
    
    public FishFarmCommandsProcessor(EntitiesManager entitiesManager, ProtosDb protosDb)
    {
        m_entitiesManager = entitiesManager;
        m_protosDb = protosDb;
    }

    public void Invoke(FishFarmToggleBaitCmd cmd)
    {
        // An unknown id or a different entity type ends the command here with an error result.
        if (!m_entitiesManager.TryGetEntity(cmd.FishFarmId, out FishFarm fishFarm))
        {
            Log.Warning($"FishFarm entity '{cmd.FishFarmId}' was not found.");
            cmd.SetResultError($"FishFarm entity '{cmd.FishFarmId}' was not found.");
            return;
        }

        fishFarm.ToggleBaitUsage();

        // The log reads IsBaitEnabled after the toggle, so it shows the new state.
        Log.Info($"Toggled bait usage for FishFarm '{cmd.FishFarmId}' to {fishFarm.IsBaitEnabled}");
        cmd.SetResultSuccess();
    }
    
    public void Invoke(FishFarmSetFishTypeCmd cmd)
    {
        if (!m_entitiesManager.TryGetEntity(cmd.FishFarmId, out FishFarm fishFarm))
        {
            Log.Warning($"FishFarm entity '{cmd.FishFarmId}' was not found.");
            cmd.SetResultError($"FishFarm entity '{cmd.FishFarmId}' was not found.");
            return;
        }

        // The id may not name any registered product, and then the Option is none.
        Option<ProductProto> product = m_protosDb.Get<ProductProto>(cmd.FishProductId);
        if (product.IsNone)
        {
            Log.Warning($"Fish product '{cmd.FishProductId}' was not found.");
            cmd.SetResultError($"Fish product '{cmd.FishProductId}' was not found.");
            return;
        }

        // A product counts as a fish type only if it carries FishingProductParam, which rejects
        // real products that are not fish. OutputSlot is passed on without a check here.
        if (!product.Value.GetParam<FishingProductParam>().HasValue)
        {
            Log.Warning($"Product '{cmd.FishProductId}' is not a valid fish type.");
            cmd.SetResultError($"Product '{cmd.FishProductId}' is not a valid fish type.");
            return;
        }

        fishFarm.SetNewFishType(product.Value, cmd.OutputSlot);

        Log.Info($"Set fish type for FishFarm '{cmd.FishFarmId}' slot {cmd.OutputSlot} to {cmd.FishProductId}");
        cmd.SetResultSuccess();
    }
    
    public void Invoke(FishFarmSetBaitProductCmd cmd)
    {
        if (!m_entitiesManager.TryGetEntity(cmd.FishFarmId, out FishFarm fishFarm))
        {
            Log.Warning($"FishFarm entity '{cmd.FishFarmId}' was not found.");
            cmd.SetResultError($"FishFarm entity '{cmd.FishFarmId}' was not found.");
            return;
        }

        // Only the farm's own BaitOptions are accepted. The cast to a nullable lets FirstOrDefault
        // return null when nothing matches, instead of a default struct. If several options share
        // the id, the first one wins.
        FishFarmProto.BaitOption? baitOption = fishFarm.BaitOptions
            .Where(b => b.Product.Id == cmd.BaitProductId).Cast<FishFarmProto.BaitOption?>().FirstOrDefault();

        if (!baitOption.HasValue)
        {
            Log.Warning($"Bait product '{cmd.BaitProductId}' is not valid for FishFarm '{cmd.FishFarmId}'.");
            cmd.SetResultError($"Bait product '{cmd.BaitProductId}' is not valid for FishFarm '{cmd.FishFarmId}'.");
            return;
        }

        fishFarm.SetNewBaitType(baitOption.Value.Product);
        Log.Info($"Set bait product for FishFarm '{cmd.FishFarmId}' to {cmd.BaitProductId}");
        cmd.SetResultSuccess();
    }
}
