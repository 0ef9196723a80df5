// Stand-in for the game's display states of a component (not the game's code).
namespace Mafi.Unity.UiToolkit.Component
{
    public enum DisplayState
    {
        None,
        Neutral,
        Positive,
        Important,
        Warning,
        Error,
        Disabled,
        Inactive,
        Hidden,
        ForceHover,
        Green,
        Yellow,
        Red,
    }
}
