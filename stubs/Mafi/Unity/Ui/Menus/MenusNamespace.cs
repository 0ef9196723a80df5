// Stand-in for the game's Unity part (not the game's code): namespace Mafi.Unity.Ui.Menus, which the
// mods import; nothing of it that they use is known yet, so it holds only this marker.
namespace Mafi.Unity.Ui.Menus
{
    public static class MenusNamespace { }
}
