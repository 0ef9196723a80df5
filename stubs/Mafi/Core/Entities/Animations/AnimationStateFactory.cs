// Stand-in for the game's animations (not the game's code): the factory that machines are built with; it makes nothing.
namespace Mafi.Core.Entities.Animations
{
    public class AnimationStateFactory : IAnimationStateFactory
    {
    }
}
