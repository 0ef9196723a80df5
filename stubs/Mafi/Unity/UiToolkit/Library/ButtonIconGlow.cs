// Stand-in for the engine's UI toolkit (not its code): an icon button that glows on hover.
using System;

namespace Mafi.Unity.UiToolkit.Library
{
    public class ButtonIconGlow : ButtonIcon
    {
        public ButtonIconGlow(string iconPath, Action onClick = null) : base(iconPath, onClick) { }
    }
}
