// Stand-in for the game's interface of maintained entities (not the game's code).
using Mafi.Core.Entities;

namespace Mafi.Core.Maintenance
{
    public interface IMaintainedEntity : IEntity
    {
        MaintenanceCosts MaintenanceCosts { get; }

        /// <summary>Whether the entity idles, so that its maintenance is lower.</summary>
        bool IsIdleForMaintenance { get; }
    }
}
