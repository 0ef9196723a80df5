// Stand-in for the game's power grid (not the game's code): makes the consumers of entities.
namespace Mafi.Core.Factory.ElectricPower
{
    public class ElectricityConsumerFactory
    {
        public IElectricityConsumer CreateConsumer(IElectricityConsumingEntity entity) => new ElectricityConsumer(entity);
    }
}
