// Stand-in for the game's power grid (not the game's code): the stand-in grid gives every consumer
// the power it requires.
namespace Mafi.Core.Factory.ElectricPower
{
    public class ElectricityConsumer : IElectricityConsumer
    {
        private readonly IElectricityConsumingEntity m_entity;

        public ElectricityConsumer(IElectricityConsumingEntity entity) { m_entity = entity; }

        public Electricity PowerRequired => m_entity.PowerRequired;

        public bool TryConsume() => true;

        public void OnPowerRequiredChanged() { }
    }
}
