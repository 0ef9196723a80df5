// Stand-in for the game (not the game's code): the game's namespace Mafi.Unity.UiToolkit.Core, which the mods import;
// nothing of it is called, so the stand-in holds only this empty marker.
namespace Mafi.Unity.UiToolkit.Core
{
    internal static class NamespaceOfTheGame
    {
    }
}
