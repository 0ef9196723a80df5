// Stand-in for the game's vehicle commands (not the game's code).
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Input;

namespace Mafi.Core.Vehicles
{
    /// <summary>Replaces the vehicles of one proto in a zone (optionally only of a depot or assignee) with another proto.</summary>
    public class AddVehicleReplacementTaskCmd : InputCommand
    {
        public readonly DynamicEntityProto.ID CurrentProtoId;
        public readonly DynamicEntityProto.ID ReplacementProtoId;
        public readonly int ZoneId;
        public readonly EntityId? DepotId;
        public readonly bool UnassignedOnly;
        public readonly EntityId? AssigneeId;
        /// <summary>The most vehicles to replace; 0 for all.</summary>
        public readonly int Limit;

        public AddVehicleReplacementTaskCmd(DynamicEntityProto.ID currentProtoId, DynamicEntityProto.ID replacementProtoId, int zoneId,
            EntityId? depotId, bool unassignedOnly, EntityId? assigneeId, int limit)
        {
            CurrentProtoId = currentProtoId;
            ReplacementProtoId = replacementProtoId;
            ZoneId = zoneId;
            DepotId = depotId;
            UnassignedOnly = unassignedOnly;
            AssigneeId = assigneeId;
            Limit = limit;
        }

        public override string ToString()
            => $"AddVehicleReplacementTaskCmd({CurrentProtoId} to {ReplacementProtoId}, zone {ZoneId}, depot {DepotId?.ToString() ?? "any"}, "
             + $"{(AssigneeId.HasValue ? $"assignee #{AssigneeId}" : UnassignedOnly ? "unassigned only" : "all")}, limit {Limit})";
    }
}
