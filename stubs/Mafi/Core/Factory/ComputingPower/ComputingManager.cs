// Stand-in for the game (not the game's code): computing; the Tweaks window is handed it.
namespace Mafi.Core.Factory.ComputingPower
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class ComputingManager : IComputingManager
    {
    }
}
