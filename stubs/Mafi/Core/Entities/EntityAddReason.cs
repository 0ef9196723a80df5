// Stand-in for the game's entities (not the game's code): why an entity was added to the world.
namespace Mafi.Core.Entities
{
    public enum EntityAddReason
    {
        New,
        Loaded,
    }
}
