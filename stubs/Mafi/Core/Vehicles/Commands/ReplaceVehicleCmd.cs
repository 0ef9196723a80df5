// Stand-in for the game's vehicle commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Input;

namespace Mafi.Core.Vehicles.Commands
{
    public class ReplaceVehicleCmd : InputCommand
    {
        public readonly EntityId VehicleId;
        public readonly DynamicEntityProto.ID TargetProtoId;

        public ReplaceVehicleCmd(EntityId vehicleId, DynamicEntityProto.ID targetProtoId)
        {
            VehicleId = vehicleId;
            TargetProtoId = targetProtoId;
        }

        public override string ToString() => $"ReplaceVehicleCmd(#{VehicleId} to {TargetProtoId})";
    }
}
