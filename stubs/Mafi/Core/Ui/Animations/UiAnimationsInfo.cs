// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Ui.Animations
{
    /// <summary>Holds the game's UI animations (namespace of the animations).</summary>
    public static class UiAnimationsInfo { }
}
