// Stand-in for the game's cost templates (not the game's code): products by id, workers, priority
// and maintenance, as the builder was given them; MapToEntityCosts looks the products up.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Economy;
using Mafi.Core.Maintenance;
using Mafi.Core.Mods;
using Mafi.Core.Products;

namespace Mafi.Core.Prototypes
{
    public sealed class EntityCostsTpl
    {
        public readonly ImmutableArray<KeyValuePair<ProductProto.ID, int>> Products;
        public readonly int Workers;
        public readonly int Priority;
        public readonly Option<MaintenanceTpl> Maintenance;

        private EntityCostsTpl(Builder builder)
        {
            Products = builder.m_products.ToImmutableArray();
            Workers = builder.m_workers;
            Priority = builder.m_priority;
            Maintenance = builder.m_maintenance;
        }

        public EntityCosts MapToEntityCosts(ProtoRegistrator registrator)
        {
            ProtosDb db = registrator.PrototypesDb;
            var products = Products.Select(p => new ProductQuantity(db.GetOrThrow<ProductProto>(p.Key), new Quantity(p.Value))).ToImmutableArray();
            MaintenanceCosts maintenance = Maintenance.IsNone ? MaintenanceCosts.None : new MaintenanceCosts(db.GetOrThrow<ProductProto>(Maintenance.Value.Product),
                new PartialQuantity(Maintenance.Value.PerMonth), new PartialQuantity(Maintenance.Value.PerMonth), Maintenance.Value.ExtraBufferDuration, Maintenance.Value.InitialBoost);
            return new EntityCosts(new AssetValue(products), Priority, Workers, maintenance);
        }

        /// <summary>A copy with every product count multiplied.</summary>
        public EntityCostsTpl MultiplyProductCounts(int multiplier)
        {
            var builder = new Builder { m_workers = Workers, m_priority = Priority, m_maintenance = Maintenance };
            foreach (var product in Products)
                builder.Product(product.Value * multiplier, product.Key);
            return builder;
        }

        public override string ToString() => string.Join(", ", Products.Select(p => $"{p.Value} {p.Key}")) + $", {Workers} workers";

        public sealed class MaintenanceTpl
        {
            public readonly ProductProto.ID Product;
            public readonly Fix32 PerMonth;
            public readonly Duration ExtraBufferDuration;
            public readonly Percent InitialBoost;

            public MaintenanceTpl(ProductProto.ID product, Fix32 perMonth, Duration extraBufferDuration, Percent initialBoost)
            {
                Product = product;
                PerMonth = perMonth;
                ExtraBufferDuration = extraBufferDuration;
                InitialBoost = initialBoost;
            }
        }

        public sealed class Builder
        {
            internal readonly List<KeyValuePair<ProductProto.ID, int>> m_products = new List<KeyValuePair<ProductProto.ID, int>>();
            internal int m_workers;
            internal int m_priority;
            internal Option<MaintenanceTpl> m_maintenance;

            public Builder Product(int count, ProductProto.ID product)
            {
                m_products.Add(new KeyValuePair<ProductProto.ID, int>(product, count));
                return this;
            }

            public Builder Workers(int count)
            {
                m_workers = count;
                return this;
            }

            public Builder Priority(int priority)
            {
                m_priority = priority;
                return this;
            }

            public Builder Maintenance(Fix32 perMonth, ProductProto.ID product, Duration extraBufferDuration, Percent initialBoost)
            {
                m_maintenance = new MaintenanceTpl(product, perMonth, extraBufferDuration, initialBoost);
                return this;
            }

            public static implicit operator EntityCostsTpl(Builder builder) => new EntityCostsTpl(builder);
        }
    }
}
