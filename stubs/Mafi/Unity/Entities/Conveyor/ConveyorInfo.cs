// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Unity.Entities.Conveyor
{
    /// <summary>Holds the game's conveyor rendering (namespace of the conveyor graphics).</summary>
    public static class ConveyorInfo { }
}
