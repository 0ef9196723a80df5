// Stand-in for the engine's UI toolkit (not its code): the theme's colours.
namespace Mafi.Unity.UiToolkit
{
    public static class Theme
    {
        public static readonly ColorRgba ImportantColor = new ColorRgba(255, 200, 60, 255);
        public static readonly ColorRgba DefaultColor = new ColorRgba(200, 200, 200);
        public static readonly ColorRgba PrimaryColor = new ColorRgba(230, 170, 50);
        public static readonly ColorRgba WarningColor = new ColorRgba(240, 200, 40);
        public static readonly ColorRgba BorderColorBright = new ColorRgba(120, 120, 120);
    }
}
