// Stand-in for the game's display states (not the game's code): a component keeps the state it was
// last given.
namespace Mafi.Unity.UiToolkit.Component
{
    public static class DisplayStateExtensions
    {
        /// <summary>Puts the state on the component in place of the old one; returns the new one.</summary>
        public static DisplayState ApplyOn(this DisplayState state, UiComponent component, DisplayState oldState)
        {
            component.StateName = state == DisplayState.None ? null : state.ToString();
            return state;
        }
    }
}
