// Stand-in for the game's source of the current simulation step (not the game's code).
namespace Mafi.Logging
{
    public interface ISimStepProvider
    {
        int CurrentSimStep { get; }
    }
}
