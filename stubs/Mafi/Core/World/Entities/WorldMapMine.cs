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
            NotOwned,
            Exploiting,
            Paused,
            Broken,
        }

        /// <summary>What the mine does: it mines once the player owns it.</summary>
        public State CurrentState { get; set; } = State.NotOwned;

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
