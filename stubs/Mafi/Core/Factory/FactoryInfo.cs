// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Factory
{
    /// <summary>Holds the game's production buildings (namespace of the factory).</summary>
    public static class FactoryInfo { }
}
