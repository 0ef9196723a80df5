// Stand-in for the game's world map mine (not the game's code): a mine on a location, with the
// buffer that its product is mined into.
using Mafi.Core.Entities;
using Mafi.Core.Maintenance;
using Mafi.Core.Notifications;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Utils;

namespace Mafi.Core.World.Entities
{
    public class WorldMapMine : WorldMapEntity
    {
        public enum State
        {
            Idle,
            Working,
            Exploiting,
            Paused,
            Broken,
            NoWorkers,
            NoUnity,
            ResourceDepleted,
            OutputBufferFull,
        }

        /// <summary>What the mine does; the stand-in's mine stays idle until the game sets it.</summary>
        public State CurrentState { get; set; } = State.Idle;
        public bool IsRepaired { get; set; } = true;
        public bool IsPaused => CurrentState == State.Paused;
        public bool WorkedLastTick { get; set; }
        public Percent ProgressDone { get; set; }
        /// <summary>The production level the player picked (the number of shifts), from 0 to MaxProductionSteps.</summary>
        public int ProductionStep { get; set; } = 1;
        public int MaxProductionSteps { get; set; } = 5;
        public bool IsReserveUnlimited => !QuantityAvailable.HasValue;

        public Percent GetProductionPenalty() => Percent.Zero;

        /// <summary>What a production cycle yields at that level: the proto's yield for each step.</summary>
        public PartialQuantity GetProducedWithBonus(int step) => new PartialQuantity(Fix32.FromInt(Prototype.Product.Quantity.Value * step));

        private ProductBuffer m_buffer;

        public WorldMapLocation Location { get; }
        public new WorldMapMineProto Prototype => (WorldMapMineProto)base.Prototype;

        /// <summary>What the mine produces: its proto's product.</summary>
        public ProductProto Product => Prototype.Product.Product;

        public ProductBuffer Buffer => m_buffer;

        /// <summary>What is left of the mine's deposit; none when it never runs out.</summary>
        public Quantity? QuantityAvailable { get; protected set; }

        public WorldMapMine(EntityId id, WorldMapMineProto proto, WorldMapLocation location, EntityContext context, WorldMapManager worldMapManager,
            IUpointsManager upointsManager, IInstaBuildManager instaBuildManager, IProductsManager productsManager,
            IEntityMaintenanceProvidersFactory maintenanceProvidersFactory, INotificationsManager notificationsManager)
            : base(id, proto)
        {
            Location = location;
            m_buffer = new ProductBuffer(proto.Product.Quantity, proto.Product.Product);
            QuantityAvailable = proto.Deposit.IsPositive ? proto.Deposit : (Quantity?)null;
        }
    }
}
