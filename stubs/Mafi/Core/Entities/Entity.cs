// Stand-in for the game's entity base (not the game's code): an id, a proto and a destroy step.
namespace Mafi.Core.Entities
{
    public abstract class Entity : IEntity
    {
        public EntityId Id { get; }
        public EntityProto Prototype { get; }
        public bool IsDestroyed { get; private set; }

        protected Entity(EntityId id, EntityProto prototype)
        {
            Id = id;
            Prototype = prototype;
        }

        public void Destroy()
        {
            IsDestroyed = true;
            OnDestroy();
        }

        protected virtual void OnDestroy() { }

        public override string ToString() => $"{Prototype.Id} #{Id}";
    }
}
