// Stand-in for the game's storages (not the game's code): a storage holds one product at a time, in a
// buffer made when the product is assigned. Only products that IsProductSupported accepts are assigned.
using System.Runtime.CompilerServices;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Priorities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Products;
using Mafi.Core.Vehicles;

namespace Mafi.Core.Buildings.Storages
{
    public class Storage : StorageBase, IEntityWithCustomPriority, IEntityEnforcingAssignedVehicles
    {
        public new StorageProto Prototype => (StorageProto)base.Prototype;
        public Quantity Capacity { get; private set; }
        protected Option<LogisticsBuffer> Buffer { get; private set; }
        /// <summary>Belts take products out while the storage is fuller than this.</summary>
        public Percent TransportFromPercent { get; private set; }
        public bool AreOnlyAssignedVehiclesAllowed { get; private set; }
        /// <summary>Whether the last rescan of the output ports was a forced one (kept so the host can show it).</summary>
        public bool OutputPortsRescanForced { get; private set; }

        public Option<ProductProto> StoredProduct => Buffer.ValueOrNull?.Product;
        public Quantity CurrentQuantity => Buffer.ValueOrNull?.Quantity ?? Quantity.Zero;
        public Percent ImportUntilPercent => Buffer.ValueOrNull?.ImportUntilPercent ?? Percent.Zero;
        public Percent ExportFromPercent => Buffer.ValueOrNull?.ExportFromPercent ?? Percent.Zero;
        public bool CleaningInProgress => Buffer.ValueOrNull?.CleaningMode ?? false;
        public virtual ProductQuantity? RetiredWaste => null;

        public Storage(EntityId id, StorageProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
            TransportFromPercent = Percent.Hundred;
            initSelf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initSelf()
        {
            updateProperties();
            rescanOutputPorts(false);
        }

        private void updateProperties()
        {
            Capacity = Prototype.Capacity;
            Buffer.ValueOrNull?.SetCapacity(Capacity);
        }

        private void rescanOutputPorts(bool force) => OutputPortsRescanForced = force;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsProductSupported(ProductProto product) => Prototype.StorableProducts.Contains(product);

        /// <summary>Makes the storage hold that product, if it is supported and nothing else is stored.</summary>
        public void AssignProduct(ProductProto product)
        {
            if (!IsProductSupported(product))
            {
                Log.Warning($"{this} does not support {product.Id}.");
                return;
            }
            if (CurrentQuantity.IsPositive && StoredProduct != product)
            {
                Log.Warning($"{this} still holds {StoredProduct.Value.Id}.");
                return;
            }
            Buffer = new LogisticsBuffer(Capacity, product);
        }

        /// <summary>Clears the product, or, while products are stored, starts emptying the storage first.</summary>
        public void ClearProduct()
        {
            if (CurrentQuantity.IsPositive)
                Buffer.Value.StartCleaning();
            else
                Buffer = Option<LogisticsBuffer>.None;
        }

        /// <summary>Removes every stored product at once, at its quick-remove cost, and clears the product.</summary>
        public void QuickRemoveProduct()
        {
            Buffer.ValueOrNull?.Clear();
            Buffer = Option<LogisticsBuffer>.None;
        }

        /// <summary>One unity point a hundred units stored; the player can always afford it here.</summary>
        public Upoints GetQuickRemoveCost(out bool isActionActive)
        {
            isActionActive = true;
            return ((CurrentQuantity.Value + 99) / 100).Upoints();
        }

        /// <summary>Products arriving (as trucks or belts bring them); returns what did not fit.</summary>
        public Quantity StoreAsMuchAs(Quantity quantity) => Buffer.HasValue ? Buffer.Value.StoreAsMuchAs(quantity) : quantity;

        public bool CanMoveSlider() => Buffer.HasValue;

        public int VehiclesTotal() => 0;
    }
}
