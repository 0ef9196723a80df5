// Stand-in for the game (not the game's code): maintenance; the Tweaks window is handed it.
namespace Mafi.Core.Maintenance
{
    public class MaintenanceManager
    {
    }
}
