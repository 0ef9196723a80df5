// Stand-in for the game (not the game's code): the game's namespace Mafi.Base.Helpers, which the mods import;
// nothing of it is called, so the stand-in holds only this empty marker.
namespace Mafi.Base.Helpers
{
    internal static class NamespaceOfTheGame
    {
    }
}
