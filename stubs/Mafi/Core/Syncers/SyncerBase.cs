// Stand-in for the game (not the game's code): a type of a namespace that the mods import.
namespace Mafi.Core.Syncers
{
    /// <summary>Keeps the state of UI values in step with the simulation.</summary>
    public class SyncerBase { }
}
