// Stand-in for the base game's cost shortcuts (not the game's code): each adds the base product it names.
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static class EntityCostsBuilderExtensions
    {
        public static EntityCostsTpl.Builder CP(this EntityCostsTpl.Builder builder, int count) => builder.Product(count, Ids.Products.ConstructionParts);
        public static EntityCostsTpl.Builder CP2(this EntityCostsTpl.Builder builder, int count) => builder.Product(count, Ids.Products.ConstructionParts2);
        public static EntityCostsTpl.Builder CP3(this EntityCostsTpl.Builder builder, int count) => builder.Product(count, Ids.Products.ConstructionParts3);
        public static EntityCostsTpl.Builder CP4(this EntityCostsTpl.Builder builder, int count) => builder.Product(count, Ids.Products.ConstructionParts4);
        public static EntityCostsTpl.Builder Steel(this EntityCostsTpl.Builder builder, int count) => builder.Product(count, Ids.Products.Steel);

        public static EntityCostsTpl.Builder MaintenanceT1(this EntityCostsTpl.Builder builder, Fix32 perMonth)
            => builder.Maintenance(perMonth, Ids.Products.MaintenanceT1, Duration.Zero, Percent.Zero);

        /// <summary>Maintenance T1 with a buffer for the extra months given.</summary>
        public static EntityCostsTpl.Builder MaintenanceT1(this EntityCostsTpl.Builder builder, double perMonth, int extraBufferMonths)
            => builder.Maintenance(perMonth.ToFix32(), Ids.Products.MaintenanceT1, extraBufferMonths.Months(), Percent.Zero);

        /// <summary>Maintenance T1 of an early-game entity: the same product.</summary>
        public static EntityCostsTpl.Builder MaintenanceT1Early(this EntityCostsTpl.Builder builder, double perMonth, int extraBufferMonths)
            => builder.MaintenanceT1(perMonth, extraBufferMonths);
    }
}
