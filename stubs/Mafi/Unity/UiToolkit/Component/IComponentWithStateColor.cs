// Stand-in for the game's components coloured by a state (not the game's code).
namespace Mafi.Unity.UiToolkit.Component
{
    public interface IComponentWithStateColor
    {
        void SetState(DisplayState state);
    }
}
