// Stand-in for the game's UI (not the game's code): the HUD along the top of the screen; parts are
// added to it as children.
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Hud
{
    public class HudController : Row
    {
    }
}
