// Stand-in for the game's level-of-detail settings (not the game's code): what it was given.
namespace Mafi.Core.Entities.Animations
{
    public readonly struct LodActivationConfig
    {
        public const float NoPlaceholder = 0f;

        public readonly RelTile1f DistanceLod1;
        public readonly RelTile1f DistanceLod2;
        public readonly int Priority;
        public readonly float PlaceholderRatio;

        public LodActivationConfig(RelTile1f distanceLod1, RelTile1f distanceLod2, int priority, float placeholderRatio = 1f)
        {
            DistanceLod1 = distanceLod1;
            DistanceLod2 = distanceLod2;
            Priority = priority;
            PlaceholderRatio = placeholderRatio;
        }
    }
}
