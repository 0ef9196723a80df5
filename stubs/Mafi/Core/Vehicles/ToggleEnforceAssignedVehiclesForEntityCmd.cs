// Stand-in for the game's vehicle commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Input;

namespace Mafi.Core.Vehicles
{
    public class ToggleEnforceAssignedVehiclesForEntityCmd : InputCommand
    {
        public readonly EntityId EntityId;
        public readonly bool Enforce;

        public ToggleEnforceAssignedVehiclesForEntityCmd(IEntityEnforcingAssignedVehicles entity, bool enforce)
        {
            EntityId = entity.Id;
            Enforce = enforce;
        }
    }
}
