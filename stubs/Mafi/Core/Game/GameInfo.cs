// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Game
{
    /// <summary>Holds the game's own settings (namespace of the game's setup).</summary>
    public static class GameInfo { }
}
