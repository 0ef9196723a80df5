// Stand-in for the game's entity base (not the game's code): an id, a proto and a destroy step.
using Mafi.Serialization;

namespace Mafi.Core.Entities
{
    public abstract class Entity : IEntity
    {
        public EntityId Id { get; }
        public EntityProto Prototype { get; protected set; }
        public bool IsDestroyed { get; private set; }
        /// <summary>Built and ready; a static entity is once its construction ended.</summary>
        public virtual bool IsConstructed => true;

        /// <summary>Whether the entity works now; subclasses add their own conditions.</summary>
        public bool IsEnabled => IsEnabledNow;

        protected virtual bool IsEnabledNow => !IsDestroyed;

        protected Entity(EntityId id, EntityProto prototype)
        {
            Id = id;
            Prototype = prototype;
        }

        /// <summary>Whether the entity lacks the workers it needs.</summary>
        public static bool IsMissingWorkers(Mafi.Core.Population.IEntityWithWorkers entity)
            => Mafi.Core.Population.EntityWithWorkersExtensions.IsMissingWorkers(entity);

        public void Destroy()
        {
            IsDestroyed = true;
            OnDestroy();
        }

        protected virtual void OnDestroy() { }

        /// <summary>Saves the fields of the stand-in's entity classes; a mod's entity saves its own after calling this.</summary>
        protected virtual void SerializeData(BlobWriter writer) => writer.WriteStandInFields(this);

        protected virtual void DeserializeData(BlobReader reader) => reader.ReadStandInFields(this);

        public override string ToString() => $"{Prototype.Id} #{Id}";
    }
}
