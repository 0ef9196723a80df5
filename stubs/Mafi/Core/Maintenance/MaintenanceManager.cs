// Stand-in for the game (not the game's code): maintenance; a buffer for each maintenance product
// that a registered machine's costs name, made when first asked for.
using System.Collections.Generic;
using System.Linq;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Maintenance
{
    public class MaintenanceManager
    {
        private readonly ProtosDb m_protosDb;
        private List<MaintenanceBuffer> m_buffers;

        public MaintenanceManager(ProtosDb protosDb)
        {
            m_protosDb = protosDb;
        }

        public IEnumerable<IMaintenanceBufferReadonly> MaintenanceBuffers => m_buffers ??= m_protosDb.All<MachineProto>()
            .Select(p => p.Costs?.Maintenance.Product).Where(p => p != null && !p.IsPhantom).Distinct()
            .Select(p => new MaintenanceBuffer(p)).ToList();
    }
}
