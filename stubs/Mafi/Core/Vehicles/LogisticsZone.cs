// Stand-in for the game's logistics zones (not the game's code): a zone is one bit of a mask.
namespace Mafi.Core.Vehicles
{
    public class LogisticsZone
    {
        public readonly int Id;
        public readonly string Name;

        public LogisticsZone(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>The zone's bit, for the zone masks of vehicles and buildings.</summary>
        public ulong Mask => 1UL << Id;

        public override string ToString() => Name;
    }
}
