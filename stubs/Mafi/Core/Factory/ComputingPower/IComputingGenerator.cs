// Stand-in for the game's computing (not the game's code): what gives computing.
namespace Mafi.Core.Factory.ComputingPower
{
    public interface IComputingGenerator
    {
        Computing MaxComputingGenerationCapacity { get; }

        Computing GenerateComputing();
    }
}
