// Stand-in for the game's vehicle replacement (not the game's code): a task queues the matching
// vehicles; at the next simulation step each is replaced by a new vehicle of the replacement proto,
// in the same zone and assignment.
using System.Linq;
using Mafi.Collections;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Input;
using Mafi.Core.Prototypes;
using Mafi.Core.Simulation;

namespace Mafi.Core.Vehicles
{
    public class VehiclesReplacer : ICommandProcessor<AddVehicleReplacementTaskCmd>
    {
        private readonly EntitiesManager m_entitiesManager;
        private readonly VehiclesManager m_vehiclesManager;
        private readonly ProtosDb m_protosDb;
        private readonly LogisticsZonesManager m_zonesManager;

        public Lyst<VehicleReplacementTask> ActiveReplacementTasks { get; } = new Lyst<VehicleReplacementTask>();
        public Lyst<VehicleReplacementTask> FinishedReplacementTasks { get; } = new Lyst<VehicleReplacementTask>();

        public VehiclesReplacer(EntitiesManager entitiesManager, VehiclesManager vehiclesManager, ProtosDb protosDb,
            LogisticsZonesManager zonesManager, SimLoopEvents simLoopEvents)
        {
            m_entitiesManager = entitiesManager;
            m_vehiclesManager = vehiclesManager;
            m_protosDb = protosDb;
            m_zonesManager = zonesManager;
            simLoopEvents.Update.AddNonSaveable(this, simUpdate);
        }

        public void Invoke(AddVehicleReplacementTaskCmd cmd)
        {
            var current = m_protosDb.Get(cmd.CurrentProtoId).ValueOrNull as DrivingEntityProto;
            var replacement = m_protosDb.Get(cmd.ReplacementProtoId).ValueOrNull as DrivingEntityProto;
            LogisticsZone zone = m_zonesManager.AllZones.FirstOrDefault(z => z.Id == cmd.ZoneId);
            if (current == null || replacement == null || zone == null)
            {
                cmd.SetResultError("Unknown vehicle proto or zone.");
                return;
            }
            var depot = cmd.DepotId.HasValue ? m_entitiesManager.GetEntity<VehicleDepotBase>(cmd.DepotId.Value) : Option<VehicleDepotBase>.None;
            var assignee = cmd.AssigneeId.HasValue && m_entitiesManager.TryGetEntity(cmd.AssigneeId.Value, out IEntity entity)
                ? Option.Some((IEntityAssignedWithVehicles)entity) : Option<IEntityAssignedWithVehicles>.None;
            var task = new VehicleReplacementTask(current, replacement, zone, depot, assignee, cmd.UnassignedOnly, cmd.Limit);
            var vehicles = m_vehiclesManager.AllVehicles.Where(v => v.Prototype == current && (v.ZoneMask & zone.Mask) != 0
                && v.IsEnabled && v.ReplacementProto.IsNone
                && (assignee.HasValue ? v.AssignedTo.ValueOrNull == assignee.Value : !cmd.UnassignedOnly || v.AssignedTo.IsNone));
            task.QueuedVehicles.AddRange(cmd.Limit > 0 ? vehicles.Take(cmd.Limit) : vehicles);
            foreach (Vehicle vehicle in task.QueuedVehicles)
                vehicle.ReplacementProto = replacement;
            ActiveReplacementTasks.Add(task);
            cmd.SetResultSuccess();
        }

        private void simUpdate()
        {
            foreach (VehicleReplacementTask task in ActiveReplacementTasks.ToArray())
            {
                foreach (Vehicle vehicle in task.QueuedVehicles)
                {
                    var replaced = new Vehicle(m_entitiesManager.GetNextId(), task.ReplacementProto, m_zonesManager)
                    {
                        ZoneMask = vehicle.ZoneMask,
                        AssignedTo = vehicle.AssignedTo,
                    };
                    m_entitiesManager.Remove(vehicle);
                    vehicle.Destroy();
                    m_entitiesManager.Add(replaced);
                    task.ReplacedCount++;
                }
                task.QueuedVehicles.Clear();
                ActiveReplacementTasks.Remove(task);
                FinishedReplacementTasks.Add(task);
            }
        }
    }
}
