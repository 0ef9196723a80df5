// Stand-in for the game's computing (not the game's code): an entity's connection that draws computing.
namespace Mafi.Core.Factory.ComputingPower
{
    public interface IComputingConsumer : IComputingConsumerReadonly
    {
        /// <summary>Draws the computing the entity requires this step; false when there is not enough.</summary>
        bool TryConsume();

        void OnComputingRequiredChanged();
    }
}
