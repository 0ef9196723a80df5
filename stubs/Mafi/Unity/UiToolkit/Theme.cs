// Stand-in for the engine's UI toolkit (not its code): the theme's colours.
namespace Mafi.Unity.UiToolkit
{
    public static class Theme
    {
        public static readonly ColorRgba ImportantColor = new ColorRgba(255, 200, 60, 255);
    }
}
