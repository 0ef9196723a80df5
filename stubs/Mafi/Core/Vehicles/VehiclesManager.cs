// Stand-in for the game's vehicles (not the game's code): the vehicles and depots, counted by kind
// and zone.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Input;
using Mafi.Core.Prototypes;
using Mafi.Core.Vehicles.Commands;

namespace Mafi.Core.Vehicles
{
    public class VehiclesManager : ICommandProcessor<ReplaceVehicleCmd>
    {
        private readonly EntitiesManager m_entitiesManager;
        private readonly ProtosDb m_protosDb;

        /// <summary>What recovering a vehicle costs (the boost of a machine costs as much).</summary>
        public static readonly Upoints VEHICLE_RECOVERY_COST = 1.Upoints();

        public VehiclesManager(EntitiesManager entitiesManager, ProtosDb protosDb)
        {
            m_entitiesManager = entitiesManager;
            m_protosDb = protosDb;
        }

        public IEnumerable<Vehicle> AllVehicles => m_entitiesManager.GetAllEntitiesOfType<Vehicle>();

        /// <summary>The vehicles of a proto in the zones of the mask.</summary>
        public VehicleStats GetStats(DrivingEntityProto proto, ulong zoneMask)
            => new VehicleStats(AllVehicles.Count(v => v.Prototype == proto && (v.ZoneMask & zoneMask) != 0));

        /// <summary>A vehicle is upgraded to another vehicle of its own kind.</summary>
        public bool CanUpgradeVehicle(DrivingEntityProto currentProto, DrivingEntityProto targetProto)
            => currentProto != null && targetProto != null && currentProto.GetType() == targetProto.GetType();

        public void GetAllDepots(LogisticsZone zone, Lyst<VehicleDepotBase> result)
        {
            result.Clear();
            result.AddRange(m_entitiesManager.GetAllEntitiesOfType<VehicleDepotBase>().Where(d => (d.ZoneMask & zone.Mask) != 0));
        }

        /// <summary>Queues the vehicle for replacement; VehiclesReplacer replaces it at the next step.</summary>
        public void Invoke(ReplaceVehicleCmd cmd)
        {
            if (m_entitiesManager.TryGetEntity(cmd.VehicleId, out Vehicle vehicle)
                && m_protosDb.Get(cmd.TargetProtoId).ValueOrNull is DrivingEntityProto target)
            {
                vehicle.ReplacementProto = target;
                cmd.SetResultSuccess();
            }
            else
                cmd.SetResultError($"Cannot replace vehicle {cmd.VehicleId} with {cmd.TargetProtoId}.");
        }
    }
}
