// Stand-in for the engine's UI toolkit (not its code): a button with an icon; its text is the icon's name.
using System;
using System.IO;

namespace Mafi.Unity.UiToolkit.Library
{
    public class ButtonIcon : Button
    {
        public string IconPath;
        public bool IsToggleable;

        public ButtonIcon(string iconPath, Action onClick = null) : this(General, iconPath, onClick) { }

        public ButtonIcon(Variant variant, string iconPath, Action onClick = null)
        {
            IconPath = iconPath;
            DisplayText = Path.GetFileNameWithoutExtension(iconPath);
            OnClickAction = onClick;
        }

        /// <summary>Shows a selected state (set by the owner through Selected).</summary>
        public ButtonIcon Toggleable()
        {
            IsToggleable = true;
            return this;
        }
    }
}
