// Stand-in for the engine's UI toolkit (not its code): the label a control is shown with.
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Component
{
    public static class UiComponentWithTextExtensions
    {
        public static T Label<T>(this T c, LocStrFormatted label) where T : UiComponent
        {
            c.LabelText = label.Value;
            return c;
        }
    }
}
