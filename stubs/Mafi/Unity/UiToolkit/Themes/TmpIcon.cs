// Stand-in for the engine's UI toolkit (not its code): icons written inside a text.
namespace Mafi.Unity.UiToolkit.Themes
{
    public static class TmpIcon
    {
        public const string ClockIcon = "(clock)";
    }
}
