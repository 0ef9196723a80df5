// Stand-in for the game's power grid (not the game's code): holds the generator it registers.
namespace Mafi.Core.Factory.ElectricPower
{
    public class ElectricityGeneratorRegistrator : IElectricityGeneratorRegistrator
    {
        public readonly IElectricityGenerator Generator;

        public bool IsSurplusGenerator { get; set; }

        public ElectricityGeneratorRegistrator(IElectricityGenerator generator) { Generator = generator; }
    }
}
