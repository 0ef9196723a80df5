// Stand-in for the game (not the game's code): the settlements; the Tweaks window is handed it.
namespace Mafi.Core.Buildings.Settlements
{
    public class SettlementsManager
    {
    }
}
