using Mafi;
using Mafi.Core.Input;
using Mafi.Core.Products;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm;

/// <summary>
/// Sets the fish a fish farm catches into one of its two output slots.
/// </summary>
public sealed class FishFarmSetFishTypeCmd : InputCommand
{
    public enum FishOutputSlot
    {
        TypeA,
        TypeB
    }

    public readonly EntityId FishFarmId;
    public readonly ProductProto.ID FishProductId;
    public readonly FishOutputSlot OutputSlot;

    public FishFarmSetFishTypeCmd(EntityId fishFarmId, ProductProto.ID fishProductId, FishOutputSlot outputSlot)
    {
        FishFarmId = fishFarmId;
        FishProductId = fishProductId;
        OutputSlot = outputSlot;
    }
}
