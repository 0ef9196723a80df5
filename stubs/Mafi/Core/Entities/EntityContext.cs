// Stand-in for the game's entities (not the game's code): the services handed to every entity.
using Mafi.Core.Economy;
using Mafi.Core.Population;
using Mafi.Core.Prototypes;
using Mafi.Core.Notifications;
using Mafi.Core.Ports;
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Entities
{
    public class EntityContext
    {
        public readonly ProtosDb ProtosDb;
        public readonly NotificationsManager NotificationsManager;
        public readonly IoPortsManager IoPortsManager;
        public readonly IoPortIdFactory PortIdFactory;
        public readonly UpointsManager UpointsManager;
        public readonly IAssetTransactionManager AssetTransactionManager;
        public readonly Mafi.Core.Factory.ElectricPower.ElectricityConsumerFactory ElectricityConsumerFactory = new Mafi.Core.Factory.ElectricPower.ElectricityConsumerFactory();
        public readonly Mafi.Core.Factory.ComputingPower.ComputingConsumerFactory ComputingConsumerFactory = new Mafi.Core.Factory.ComputingPower.ComputingConsumerFactory();

        public EntityContext(ProtosDb protosDb, NotificationsManager notificationsManager, IoPortsManager ioPortsManager, IoPortIdFactory portIdFactory,
            UpointsManager upointsManager, AssetTransactionManager assetTransactionManager)
        {
            ProtosDb = protosDb;
            NotificationsManager = notificationsManager;
            IoPortsManager = ioPortsManager;
            PortIdFactory = portIdFactory;
            UpointsManager = upointsManager;
            AssetTransactionManager = assetTransactionManager;
        }
    }
}
