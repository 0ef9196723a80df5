// Stand-in for the engine's UI toolkit (not its code): style class names; nothing is styled.
namespace Mafi.Unity.UiToolkit
{
    /// <summary>
    /// Names passed to Class and ClassRemove, which only store them in a component's Classes set.
    /// </summary>
    public static class Cls
    {
        public const string bold = "bold";
        public const string btn_primary = "btn-primary";
        public const string clickable = "clickable";
        public const string displayBgCompact = "display-bg-compact";
        public const string displayGlass = "display-glass";
        public const string error = "error";
        public const string forceHover = "force-hover";
        public const string group = "group";
        public const string listGroup = "list-group";
        public const string progressBarHorizontal = "progress-bar-horizontal";
        public const string reorderHandle = "reorder-handle";
        public const string slider_thumbArrow = "slider-thumb-arrow";
        public const string stateBg = "state-bg";
    }
}
