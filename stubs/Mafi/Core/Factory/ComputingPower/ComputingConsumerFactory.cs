// Stand-in for the game's computing (not the game's code): makes the consumers of entities.
namespace Mafi.Core.Factory.ComputingPower
{
    public class ComputingConsumerFactory
    {
        public IComputingConsumer CreateConsumer(IComputingConsumingEntity entity) => new ComputingConsumer(entity);
    }
}
