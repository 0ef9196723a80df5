// Stand-in for the game's style classes (not the game's code): a class is only its name.
namespace Mafi.Unity.UiToolkit.Component
{
    public readonly struct Cls
    {
        public static readonly Cls bold = new Cls("bold");
        public static readonly Cls btn_primary = new Cls("btn-primary");
        public static readonly Cls clickable = new Cls("clickable");
        public static readonly Cls displayBgCompact = new Cls("display-bg-compact");
        public static readonly Cls displayGlass = new Cls("display-glass");
        public static readonly Cls error = new Cls("error");
        public static readonly Cls forceHover = new Cls("force-hover");
        public static readonly Cls group = new Cls("group");
        public static readonly Cls listGroup = new Cls("list-group");
        public static readonly Cls progressBarHorizontal = new Cls("progress-bar-horizontal");
        public static readonly Cls reorderHandle = new Cls("reorder-handle");
        public static readonly Cls slider_thumbArrow = new Cls("slider-thumb-arrow");
        public static readonly Cls stateBg = new Cls("state-bg");

        public readonly string Name;

        public Cls(string name) { Name = name; }

        public override string ToString() => Name;
    }
}
