// Stand-in for the engine's UI toolkit (not its code): a button with a text.
using System;
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Library
{
    public class ButtonText : Button
    {
        public ButtonText(LocStrFormatted text, Action onClick = null) : this(General, text, onClick) { }

        public ButtonText(Variant variant, LocStrFormatted text, Action onClick = null)
        {
            DisplayText = text.Value;
            OnClickAction = onClick;
        }
    }
}
