// Stand-in for the game's transports (not the game's code): questions about what transports may do.
namespace Mafi.Core.Factory.Transports
{
    public interface ITransportsPredicates
    {
    }
}
