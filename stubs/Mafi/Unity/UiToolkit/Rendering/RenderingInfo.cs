// Stand-in for the engine (not its code): a type of a namespace that the mods import.
namespace Mafi.Unity.UiToolkit.Rendering
{
    /// <summary>Holds the UI toolkit's rendering (namespace of the rendering helpers).</summary>
    public static class RenderingInfo { }
}
