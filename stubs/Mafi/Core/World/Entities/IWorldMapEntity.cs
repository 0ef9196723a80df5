// Stand-in for the game's world map entities (not the game's code).
namespace Mafi.Core.World.Entities
{
    /// <summary>What stands on a world map location once it is built or discovered.</summary>
    public interface IWorldMapEntity : Mafi.Core.Entities.IEntity
    {
    }
}
