// Stand-in for the game's computing (not the game's code): what the UI reads of a consumer.
namespace Mafi.Core.Factory.ComputingPower
{
    public interface IComputingConsumerReadonly
    {
        Computing ComputingRequired { get; }
    }
}
