// Stand-in for the game's maintenance costs (not the game's code): what they were given.
using Mafi.Core.Products;

namespace Mafi.Core.Maintenance
{
    public readonly struct MaintenanceCosts
    {
        /// <summary>No maintenance: a phantom product, none of it.</summary>
        public static readonly MaintenanceCosts None = new MaintenanceCosts(
            new ProductProto(new ProductProto.ID("PhantomProduct"), new Mafi.Core.Prototypes.Proto.Str("PhantomProduct"), isPhantom: true), default, default, default, default);

        public readonly ProductProto Product;
        public readonly PartialQuantity MaintenancePerMonth;
        public readonly PartialQuantity MaxMaintenancePerMonth;
        public readonly Duration ExtraBufferDuration;
        public readonly Percent InitialMaintenanceBoost;

        public MaintenanceCosts(ProductProto product, PartialQuantity maintenancePerMonth, PartialQuantity maxMaintenancePerMonth, Duration extraBufferDuration, Percent initialMaintenanceBoost)
        {
            Product = product;
            MaintenancePerMonth = maintenancePerMonth;
            MaxMaintenancePerMonth = maxMaintenancePerMonth;
            ExtraBufferDuration = extraBufferDuration;
            InitialMaintenanceBoost = initialMaintenanceBoost;
        }

        public MaintenanceCosts(ProductProto product, Quantity maintenancePerMonth, Duration extraBufferDuration, Percent initialMaintenanceBoost)
            : this(product, new PartialQuantity(maintenancePerMonth.Value), new PartialQuantity(maintenancePerMonth.Value), extraBufferDuration, initialMaintenanceBoost) { }

        public override string ToString() => $"{MaintenancePerMonth} {(Product?.IsPhantom == true ? null : Product?.Id)} a month (max {MaxMaintenancePerMonth})";
    }
}
