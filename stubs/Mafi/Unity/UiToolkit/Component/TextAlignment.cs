// Stand-in for the engine's UI toolkit (not its code): where a text sits in its box.
namespace Mafi.Unity.UiToolkit.Component
{
    public enum TextAlignment
    {
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
    }
}
