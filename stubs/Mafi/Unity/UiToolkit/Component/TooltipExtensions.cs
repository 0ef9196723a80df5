// Stand-in for the engine's UI toolkit (not its code): the tooltip shown on hover.
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Component
{
    public static class TooltipExtensions
    {
        public static T Tooltip<T>(this T c, LocStrFormatted? tooltip, bool showWhenDisabled = false, bool forceShow = false) where T : UiComponent
        {
            c.TooltipText = tooltip?.Value;
            return c;
        }
    }
}
