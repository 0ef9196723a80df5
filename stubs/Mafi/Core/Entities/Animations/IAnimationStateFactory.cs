// Stand-in for the game's animations (not the game's code): makes the animation states of entities.
namespace Mafi.Core.Entities.Animations
{
    public interface IAnimationStateFactory
    {
    }
}
