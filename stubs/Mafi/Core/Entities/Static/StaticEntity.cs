// Stand-in for the game's static entities (not the game's code): an entity placed on the map (drawn
// there, so a rendered entity), with its construction state. It is enabled once constructed.
using Mafi.Core.Ports.Io;

namespace Mafi.Core.Entities.Static
{
    public abstract class StaticEntity : Entity, IStaticEntity, IRenderedEntity
    {
        public TileTransform Transform { get; }
        public EntityContext Context { get; }
        public ConstructionState ConstructionState { get; protected set; }
        /// <summary>Its priority for what it needs; the proto's default.</summary>
        public int GeneralPriority { get; protected set; }

        protected StaticEntity(EntityId id, EntityProto proto, TileTransform transform, EntityContext context)
            : base(id, proto)
        {
            Transform = transform;
            Context = context;
            GeneralPriority = proto.Costs?.DefaultPriority ?? 0;
        }

        public override bool IsConstructed => ConstructionState == ConstructionState.Constructed;
        public virtual bool CanBePaused => true;
        protected override bool IsEnabledNow => base.IsEnabledNow && IsConstructed;
        public bool IsNotEnabled => !IsEnabled;
        /// <summary>Enabled, whether or not an upgrade is under way (the stand-in has none).</summary>
        protected bool IsEnabledNowIgnoreUpgrade => IsEnabledNow;

        /// <summary>Whether the player may start deconstructing it.</summary>
        public virtual Mafi.Core.Entities.Validators.EntityValidationResult CanStartDeconstruction()
            => Mafi.Core.Entities.Validators.EntityValidationResult.Success;

        public void StartConstructionIfNotStarted()
        {
            if (ConstructionState == ConstructionState.NotInitialized)
                ConstructionState = ConstructionState.InConstruction;
        }

        /// <summary>The end of construction: the entity is built and enabled.</summary>
        public void FinishConstruction() => ConstructionState = ConstructionState.Constructed;

        /// <summary>Called by EntitiesManager.Add: the entity's ports join the map, then it is told it was added.</summary>
        internal void AddToWorld(EntityAddReason reason)
        {
            if (this is IEntityWithPorts withPorts)
                foreach (var port in withPorts.Ports)
                    Context.IoPortsManager.AddPortAndTryConnect(port);
            OnAddedToWorld(reason);
        }

        protected virtual void OnAddedToWorld(EntityAddReason reason) { }

        protected virtual void OnUpgradeDone(IEntityProto oldProto, IEntityProto newProto) { }

        /// <summary>The same step, for entities that take the new proto as an upgrade target.</summary>
        protected virtual void OnUpgradeDone(IEntityProto oldProto, Mafi.Core.Prototypes.IProtoWithUpgrade newProto) { }
    }
}
