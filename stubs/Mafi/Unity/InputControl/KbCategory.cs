// Stand-in for the game's input (not the game's code): the groups shortcuts are listed under.
namespace Mafi.Unity.InputControl
{
    public enum KbCategory
    {
        General,
        Camera,
        MainMenu,
        Sandbox,
    }
}
