// Stand-in for the game (not the game's code): the power grid; the Tweaks window is handed it.
namespace Mafi.Core.Factory.ElectricPower
{
    public class ElectricityManager
    {
    }
}
