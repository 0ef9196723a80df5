// Stand-in for the game's Unity part (not the game's code): a service handed to the inspectors manager.
namespace Mafi.Unity.UiStatic.Cursors
{
    public class CursorManager { }
}
