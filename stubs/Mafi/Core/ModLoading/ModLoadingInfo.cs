// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.ModLoading
{
    /// <summary>Holds the game's loading of mods (namespace of the mod loader).</summary>
    public static class ModLoadingInfo { }
}
