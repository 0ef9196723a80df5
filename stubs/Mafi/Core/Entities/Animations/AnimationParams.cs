// Stand-in for the game's animations (not the game's code): how a building's animation plays.
namespace Mafi.Core.Entities.Animations
{
    public abstract class AnimationParams
    {
        public readonly string AnimationStateName;
        public readonly Percent BaseSpeed;

        protected AnimationParams(Percent baseSpeed, string animationStateName)
        {
            BaseSpeed = baseSpeed;
            AnimationStateName = animationStateName;
        }

        public static AnimationParams Loop(Percent? baseSpeed = null, string animationStateName = null)
            => new LoopAnimationParams(baseSpeed ?? Percent.Hundred, animationStateName);

        public static AnimationParams PlayOnceAndPauseAt(Duration totalDuration, AnimationWithPauseParams.Mode mode, Duration atTime,
            Duration? pauseForDuration = null, Percent? baseSpeed = null, string animationStateName = null)
            => new AnimationWithPauseParams(totalDuration, mode, atTime, pauseForDuration ?? Duration.Zero, baseSpeed ?? Percent.Hundred, animationStateName);
    }

    public class LoopAnimationParams : AnimationParams
    {
        public LoopAnimationParams(Percent baseSpeed, string animationStateName = null) : base(baseSpeed, animationStateName) { }

        public LoopAnimationParams(Percent baseSpeed, bool randomizeStart) : base(baseSpeed, null) { }

        public override string ToString() => $"loop at {BaseSpeed}";
    }
}
