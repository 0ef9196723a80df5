// Stand-in for the engine's UI toolkit (not its code): the fluent setters of buttons.
using System;

namespace Mafi.Unity.UiToolkit.Library
{
    public static class ButtonExtensions
    {
        /// <summary>Keeps the button selected while the getter says so, observed on the button itself.</summary>
        public static T ObserveSelected<T>(this T button, Func<bool> isSelected) where T : Button
        {
            button.Observe(isSelected).Do(selected => button.IsSelected = selected);
            return button;
        }

        /// <summary>Sets what pressing the button does.</summary>
        public static T OnClick<T>(this T button, Action onClick) where T : Button
        {
            button.OnClickAction = onClick;
            return button;
        }

        /// <summary>Sets what pressing it does; only a button is pressed by the host.</summary>
        public static T OnClick<T>(this T component, Action onClick, bool playSound) where T : Mafi.Unity.UiToolkit.Component.UiComponent
        {
            if (component is Button button)
                button.OnClickAction = onClick;
            return component;
        }
    }
}
