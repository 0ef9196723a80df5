// Stand-in for the game's computing (not the game's code): the stand-in game gives every consumer
// the computing it requires.
namespace Mafi.Core.Factory.ComputingPower
{
    public class ComputingConsumer : IComputingConsumer
    {
        private readonly IComputingConsumingEntity m_entity;

        public ComputingConsumer(IComputingConsumingEntity entity) { m_entity = entity; }

        public Computing ComputingRequired => m_entity.ComputingRequired;

        public bool TryConsume() => true;

        public void OnComputingRequiredChanged() { }
    }
}
