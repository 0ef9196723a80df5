// Stand-in for the engine's UI toolkit (not its code): lengths in pixels and in points.
namespace Mafi.Unity.UiToolkit.Component
{
    public static class PxExtensions
    {
        public static Px px(this int value) => new Px(value);

        public static Px Max(this Px a, Px b) => a.Value >= b.Value ? a : b;

        public static Px px(this float value) => new Px(value);

        public static Px pt(this int value) => new Px(value * 2);
    }
}
