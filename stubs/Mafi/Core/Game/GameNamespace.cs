// Stand-in for the game (not the game's code): namespace Mafi.Core.Game, which the mods import;
// nothing of it that they use is known yet, so it holds only this marker.
namespace Mafi.Core.Game
{
    public static class GameNamespace { }
}
