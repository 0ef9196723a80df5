// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Input.Toasts
{
    /// <summary>Holds the game's toast messages (namespace of the toasts).</summary>
    public static class ToastsInfo { }
}
