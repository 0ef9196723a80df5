// Stand-in for the game's trains (not the game's code): the two colours of a train car.
namespace Mafi.Core.Trains
{
    public readonly struct TrainColor
    {
        public readonly ColorRgba Primary;
        public readonly ColorRgba Secondary;

        public TrainColor(ColorRgba primary, ColorRgba secondary)
        {
            Primary = primary;
            Secondary = secondary;
        }

        public override string ToString() => $"{Primary}/{Secondary}";
    }
}
