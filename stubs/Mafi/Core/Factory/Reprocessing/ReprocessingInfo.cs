// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Factory.Reprocessing
{
    /// <summary>Holds the game's recycling (namespace of the reprocessing buildings).</summary>
    public static class ReprocessingInfo { }
}
