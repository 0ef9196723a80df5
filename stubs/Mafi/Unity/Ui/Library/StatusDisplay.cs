// Stand-in for the game's UI (not the game's code): a status text.
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class StatusDisplay : Label
    {
        public StatusDisplay StateImportant() => this;

        /// <summary>Shows the status text in the colour of the state.</summary>
        public StatusDisplay As(Mafi.Localization.LocStrFormatted text, Mafi.Unity.UiToolkit.Component.DisplayState state)
        {
            DisplayText = text.Value;
            StateName = state.ToString();
            return this;
        }
    }
}
