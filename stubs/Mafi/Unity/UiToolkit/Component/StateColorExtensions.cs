// Stand-in for the game's components coloured by a state (not the game's code): the fluent setters.
namespace Mafi.Unity.UiToolkit.Component
{
    public static class StateColorExtensions
    {
        public static T State<T>(this T c, DisplayState state) where T : IComponentWithStateColor
        {
            c.SetState(state);
            return c;
        }

        public static T StateNeutral<T>(this T c) where T : IComponentWithStateColor => c.State(DisplayState.Neutral);
        public static T StatePositive<T>(this T c) where T : IComponentWithStateColor => c.State(DisplayState.Positive);
        public static T StateImportant<T>(this T c) where T : IComponentWithStateColor => c.State(DisplayState.Important);
    }
}
