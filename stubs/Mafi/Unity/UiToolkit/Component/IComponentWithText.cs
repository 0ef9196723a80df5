// Stand-in for the game's components that show a text (not the game's code).
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Component
{
    public interface IComponentWithText : IUiComponent
    {
        void SetValue(LocStrFormatted text);
    }
}
