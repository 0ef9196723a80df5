using Mafi;
using Mafi.Core.Input;

namespace COIExtended.Core.Prototypes.Buildings.FishFarm;

/// <summary>
/// Turns the bait of a fish farm on or off.
/// </summary>
public sealed class FishFarmToggleBaitCmd : InputCommand
{
    public readonly EntityId FishFarmId;

    public FishFarmToggleBaitCmd(EntityId fishFarmId)
    {
        FishFarmId = fishFarmId;
    }
}
