// Stand-in for the game's animation states (not the game's code): whether the animation plays, and how fast.
namespace Mafi.Core.Entities.Animations
{
    public class AnimationStatesProvider
    {
        public bool IsPlaying { get; private set; }
        public Percent Speed { get; private set; }

        public void Step(Percent speed, Percent progress)
        {
            IsPlaying = true;
            Speed = speed;
        }

        public void Pause() => IsPlaying = false;

        public override string ToString() => IsPlaying ? $"playing at {Speed}" : "paused";
    }
}
