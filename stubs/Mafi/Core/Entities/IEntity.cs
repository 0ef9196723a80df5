// Stand-in for the game's entity interface (not the game's code).
namespace Mafi.Core.Entities
{
    public interface IEntity
    {
        EntityId Id { get; }
        EntityProto Prototype { get; }
        bool IsEnabled { get; }
    }
}
