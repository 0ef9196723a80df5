// Stand-in for the engine's UI toolkit (not its code): paddings and margins; nothing is laid out.
namespace Mafi.Unity.UiToolkit.Component
{
    /// <summary>
    /// Every padding and margin setter ignores its argument and returns the component unchanged.
    /// </summary>
    public static class UiComponentPaddingExtensions
    {
        public static T Padding<T>(this T c, Px padding) where T : UiComponent => c;
        public static T PaddingLeft<T>(this T c, Px padding) where T : UiComponent => c;
        public static T PaddingRight<T>(this T c, Px padding) where T : UiComponent => c;
        public static T PaddingTop<T>(this T c, Px padding) where T : UiComponent => c;
        public static T PaddingBottom<T>(this T c, Px padding) where T : UiComponent => c;
        public static T MarginLeft<T>(this T c, Px margin) where T : UiComponent => c;
        public static T MarginTop<T>(this T c, Px margin) where T : UiComponent => c;
        public static T MarginLeftRight<T>(this T c, Px margin) where T : UiComponent => c;
    }
}
