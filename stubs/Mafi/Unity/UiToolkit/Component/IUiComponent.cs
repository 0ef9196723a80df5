// Stand-in for the engine's UI toolkit (not its code): anything that can be added to a component,
// a component or an interface of one.
namespace Mafi.Unity.UiToolkit.Component
{
    public interface IUiComponent
    {
    }
}
