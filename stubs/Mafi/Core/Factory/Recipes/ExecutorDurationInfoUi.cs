// Stand-in for the game's recipe speed as the UI shows it (not the game's code).
namespace Mafi.Core.Factory.Recipes
{
    public readonly struct ExecutorDurationInfoUi
    {
        public readonly Percent DurationMultiplier;
        public readonly bool IsBoosted;

        public ExecutorDurationInfoUi(Percent durationMultiplier, bool isBoosted)
        {
            DurationMultiplier = durationMultiplier;
            IsBoosted = isBoosted;
        }
    }
}
