// Stand-in for the game's vehicle replacement (not the game's code): one task and its vehicles.
using Mafi.Collections;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles
{
    public class VehicleReplacementTask
    {
        public DrivingEntityProto CurrentProto { get; }
        public DrivingEntityProto ReplacementProto { get; }
        public LogisticsZone LogisticsZone { get; }
        public Option<VehicleDepotBase> VehicleDepot { get; }
        public Option<IEntityAssignedWithVehicles> Assignee { get; }
        public bool UnassignedOnly { get; }
        public int Limit { get; }
        /// <summary>The vehicles still waiting for their replacement.</summary>
        public readonly Lyst<Vehicle> QueuedVehicles = new Lyst<Vehicle>();
        public int ReplacedCount { get; set; }
        public bool IsCompleted => QueuedVehicles.IsEmpty;

        public VehicleReplacementTask(DrivingEntityProto currentProto, DrivingEntityProto replacementProto, LogisticsZone zone,
            Option<VehicleDepotBase> depot, Option<IEntityAssignedWithVehicles> assignee, bool unassignedOnly, int limit)
        {
            CurrentProto = currentProto;
            ReplacementProto = replacementProto;
            LogisticsZone = zone;
            VehicleDepot = depot;
            Assignee = assignee;
            UnassignedOnly = unassignedOnly;
            Limit = limit;
        }

        public override string ToString() => $"{CurrentProto.Id} to {ReplacementProto.Id}: {ReplacedCount} replaced, {QueuedVehicles.Count} queued";
    }
}
