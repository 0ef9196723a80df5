// Stand-in for the game's shafts (not the game's code): the most power one shaft carries.
namespace Mafi.Core.Factory.MechanicalPower
{
    public class ShaftManager
    {
        private static MechPower MAX_SHAFT_THROUGHPUT = MechPower.FromKw(144000);
    }
}
