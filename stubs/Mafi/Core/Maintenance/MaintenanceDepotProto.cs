// Stand-in for the game's maintenance depots (not the game's code): a machine whose recipes make
// maintenance; a proto holds what it was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Maintenance
{
    public class MaintenanceDepotProto : MachineProto
    {
        public readonly Quantity CycleTime;

        public MaintenanceDepotProto(ID id, Str strings, EntityLayout layout, EntityCosts cost, Electricity consumedPower,
            Quantity cycleTime, ImmutableArray<AnimationParams> animParams, Gfx gfx)
            : base(id, strings, layout, gfx, cost, consumedPower)
        {
            CycleTime = cycleTime;
            AnimationParams = animParams;
        }
    }
}
