// Stand-in for the game's transports (not the game's code): the game's answers to ITransportsPredicates.
namespace Mafi.Core.Factory.Transports
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class TransportsPredicates : ITransportsPredicates
    {
    }
}
