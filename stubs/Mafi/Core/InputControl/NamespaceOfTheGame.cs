// Stand-in for the game (not the game's code): the game's namespace Mafi.Core.InputControl, which the mods import;
// nothing of it is called, so the stand-in holds only this empty marker.
namespace Mafi.Core.InputControl
{
    internal static class NamespaceOfTheGame
    {
    }
}
