// Stand-in for the game's animations (not the game's code): an animation that stops at a point.
namespace Mafi.Core.Entities.Animations
{
    public class AnimationWithPauseParams : AnimationParams
    {
        public enum Mode
        {
            Linear,
            ForwardAndBackward,
        }

        public readonly Duration TotalDuration;
        public readonly Mode AnimationMode;
        public readonly Duration PauseAt;
        public readonly Duration PauseForDuration;

        public AnimationWithPauseParams(Duration totalDuration, Mode mode, Duration pauseAt, Duration pauseForDuration, Percent baseSpeed, string animationStateName)
            : base(baseSpeed, animationStateName)
        {
            TotalDuration = totalDuration;
            AnimationMode = mode;
            PauseAt = pauseAt;
            PauseForDuration = pauseForDuration;
        }

        public override string ToString() => $"{AnimationMode} {TotalDuration}, pause at {PauseAt}";
    }
}
