using Mafi;
using Mafi.Core.Input;
using Mafi.Core.Products;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm;

/// <summary>
/// Makes one of a fish farm's bait options the bait it uses.
/// </summary>
public sealed class FishFarmSetBaitProductCmd : InputCommand
{
    public readonly EntityId FishFarmId;
    public readonly ProductProto.ID BaitProductId;

    public FishFarmSetBaitProductCmd(EntityId fishFarmId, ProductProto.ID baitProductId)
    {
        FishFarmId = fishFarmId;
        BaitProductId = baitProductId;
    }
}
