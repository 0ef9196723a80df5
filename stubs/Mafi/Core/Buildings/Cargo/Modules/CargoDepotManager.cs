// Stand-in for the game (not the game's code): cargo depots; the Tweaks window is handed it.
namespace Mafi.Core.Buildings.Cargo.Modules
{
    public class CargoDepotManager
    {
    }
}
