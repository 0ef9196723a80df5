// Stand-in for the game's power grid (not the game's code).
namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityGeneratorRegistratorFactory
    {
        IElectricityGeneratorRegistrator CreateAndRegisterFor(IElectricityGenerator generator);
    }
}
