// Stand-in for the game's entity validators (not the game's code): the order validators run in.
namespace Mafi.Core.Entities.Validators
{
    public enum EntityValidatorPriority
    {
        Highest,
        Default,
        Lowest,
    }
}
