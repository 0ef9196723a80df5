// Stand-in for the game's rocket launches (not the game's code).
namespace Mafi.Core.SpaceProgram
{
    public interface IRocketLaunchManager
    {
        IEvent<RocketEntity> RocketLaunched { get; }
    }
}
