// Stand-in for the game's UI (not the game's code): a status text.
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class StatusDisplay : Label
    {
        public StatusDisplay StateImportant() => this;
    }
}
