// Stand-in for the game's power grid (not the game's code): registers generators.
namespace Mafi.Core.Factory.ElectricPower
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class ElectricityGeneratorRegistratorFactory : IElectricityGeneratorRegistratorFactory
    {
        public IElectricityGeneratorRegistrator CreateAndRegisterFor(IElectricityGenerator generator) => new ElectricityGeneratorRegistrator(generator);
    }
}
