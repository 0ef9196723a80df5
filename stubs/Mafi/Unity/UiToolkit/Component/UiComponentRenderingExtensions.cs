// Stand-in for the engine's UI toolkit (not its code): showing a component only while it is drawn.

namespace Mafi.Unity.UiToolkit.Component
{
    public static class UiComponentRenderingExtensions
    {
        /// <summary>Shows or hides the component (it keeps its place in the layout).</summary>
        public static T VisibleForRender<T>(this T c, bool visible) where T : UiComponent
        {
            c.IsShown = visible;
            return c;
        }
    }
}
