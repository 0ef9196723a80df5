// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Ui.Input
{
    /// <summary>Holds the game's UI input (namespace of the UI input).</summary>
    public static class UiInputInfo { }
}
