// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Vehicles
{
    /// <summary>Holds the game's vehicles (namespace of the vehicles).</summary>
    public static class VehiclesInfo { }
}
