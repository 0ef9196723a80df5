// Stand-in for the game (not the game's code): office buildings; the Tweaks window is handed it.
namespace Mafi.Core.Buildings.Offices
{
    public class OfficeBuildingsManager
    {
    }
}
