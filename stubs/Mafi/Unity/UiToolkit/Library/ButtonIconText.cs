// Stand-in for the engine's UI toolkit (not its code): a button with an icon and a text.
using System;
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Library
{
    public class ButtonIconText : Button
    {
        public readonly string IconPath;

        public ButtonIconText(string iconPath, LocStrFormatted text, Action onClick = null) : this(General, iconPath, text, onClick) { }

        public ButtonIconText(Variant variant, string iconPath, LocStrFormatted text, Action onClick = null)
        {
            IconPath = iconPath;
            DisplayText = text.Value;
            OnClickAction = onClick;
        }
    }
}
