// Stand-in for the game's interface of maintained entities (not the game's code).
using Mafi.Core.Entities;

namespace Mafi.Core.Maintenance
{
    public interface IMaintainedEntity : IEntity
    {
        MaintenanceCosts MaintenanceCosts { get; }
    }
}
