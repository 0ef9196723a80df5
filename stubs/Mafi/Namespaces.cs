// Stand-in for the game (not the game's code): types of namespaces the mods import.
namespace Mafi.Core.Syncers
{
    /// <summary>Keeps the state of UI values in step with the simulation.</summary>
    public partial class SyncerBase { }
}
