// Stand-in for the game's power grid (not the game's code): an entity's connection that draws power.
namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityConsumer : IElectricityConsumerReadonly
    {
        /// <summary>Draws the power the entity requires this step; false when the grid can't give it.</summary>
        bool TryConsume();

        void OnPowerRequiredChanged();
    }
}
