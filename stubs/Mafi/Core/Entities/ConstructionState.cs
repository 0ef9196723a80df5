// Stand-in for the game's entities (not the game's code): how far the building of an entity got.
namespace Mafi.Core.Entities
{
    public enum ConstructionState
    {
        NotInitialized,
        NotStarted = NotInitialized,
        InConstruction,
        Constructed,
    }
}
