// Stand-in for the engine's UI toolkit (not its code): the fluent setters of toggles.
using System;

namespace Mafi.Unity.UiToolkit.Library
{
    public static class ToggleExtensions
    {
        /// <summary>Keeps the state equal to the getter, observed on the toggle itself.</summary>
        public static T ObserveValue<T>(this T toggle, Func<bool> isOn) where T : Toggle
        {
            toggle.Observe(isOn).Do(on => toggle.Value(on));
            return toggle;
        }
    }
}
