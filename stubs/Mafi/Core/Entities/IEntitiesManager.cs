// Stand-in for the game's entities manager (not the game's code).
using System.Collections.Generic;

namespace Mafi.Core.Entities
{
    public interface IEntitiesManager
    {
        /// <summary>An entity became enabled (true) or disabled (false).</summary>
        IEvent<IEntity, bool> EntityEnabledChanged { get; }
        IEvent<IEntity> EntityRemoved { get; }

        IEnumerable<T> GetAllEntitiesOfType<T>() where T : IEntity;
        Option<T> GetEntity<T>(EntityId id) where T : class, IEntity;
        bool TryGetEntity<T>(EntityId id, out T entity) where T : class, IEntity;
    }
}
