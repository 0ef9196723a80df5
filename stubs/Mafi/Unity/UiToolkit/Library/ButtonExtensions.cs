// Stand-in for the engine's UI toolkit (not its code): the fluent setters of buttons.
using System;

namespace Mafi.Unity.UiToolkit.Library
{
    public static class ButtonExtensions
    {
        /// <summary>Sets what pressing the button does.</summary>
        public static T OnClick<T>(this T button, Action onClick) where T : Button
        {
            button.OnClickAction = onClick;
            return button;
        }
    }
}
