// Stand-in for the engine's UI toolkit (not its code): buttons that show a selected state.
namespace Mafi.Unity.UiToolkit.Library
{
    public static class ToggleableExtensions
    {
        public static T Toggleable<T>(this T button, bool isToggleable) where T : Button => button;
    }
}
