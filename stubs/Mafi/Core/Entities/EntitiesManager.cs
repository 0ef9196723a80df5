// Stand-in for the game's entities manager (not the game's code): the built entities by id.
using System.Collections.Generic;
using System.Linq;
using Mafi.Serialization;

namespace Mafi.Core.Entities
{
    [GenerateSerializer]
    public class EntitiesManager : IEntitiesManager
    {
        private readonly Dictionary<EntityId, IEntity> m_entities = new Dictionary<EntityId, IEntity>();
        private readonly Event<IEntity, bool> m_entityEnabledChanged = new Event<IEntity, bool>();
        private readonly Event<IEntity> m_entityRemoved = new Event<IEntity>();

        public IEvent<IEntity, bool> EntityEnabledChanged => m_entityEnabledChanged;
        public IEvent<IEntity> EntityRemoved => m_entityRemoved;
        private int m_lastId;

        public IEnumerable<IEntity> Entities => m_entities.Values;

        public EntityId GetNextId() => new EntityId(++m_lastId);

        /// <summary>Adds a built entity (a static one joins the map: its ports connect); one that works from the
        /// start tells so, as when its construction ends.</summary>
        public void Add(IEntity entity)
        {
            m_entities.Add(entity.Id, entity);
            (entity as Static.StaticEntity)?.AddToWorld(EntityAddReason.New);
            if (entity.IsEnabled)
                m_entityEnabledChanged.Invoke(entity, true);
        }

        public void Remove(IEntity entity)
        {
            if (m_entities.Remove(entity.Id))
                m_entityRemoved.Invoke(entity);
        }

        public bool TryGetEntity<T>(EntityId id, out T entity) where T : class, IEntity
        {
            entity = m_entities.TryGetValue(id, out IEntity e) ? e as T : null;
            return entity != null;
        }

        public Option<T> GetEntity<T>(EntityId id) where T : class, IEntity
            => TryGetEntity(id, out T entity) ? entity : Option<T>.None;

        public IEnumerable<T> GetAllEntitiesOfType<T>() where T : IEntity => m_entities.Values.OfType<T>();
    }
}
