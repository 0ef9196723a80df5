// Stand-in for the game's animated entities (not the game's code).
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Entities.Animations
{
    public interface IAnimatedEntity : IEntity
    {
        ImmutableArray<AnimationParams> AnimationParams { get; }
        AnimationStatesProvider AnimationStatesProvider { get; }
    }
}
