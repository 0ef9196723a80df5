/*
 * Adds a builder shortcut that declares MaintenanceT3 upkeep for a given count, passing default
 * Duration and Percent for the remaining Maintenance arguments.
 */
using System.Diagnostics.CodeAnalysis;
using Mafi;
using Mafi.Base;
using Mafi.Core.Prototypes;
using Products = Mafi.Base.Ids.Products;
namespace COIExtended.Core;

internal static class BuilderExtensions
{
    [MustUseReturnValue]
    public static EntityCostsTpl.Builder MaintenanceT3(
        this EntityCostsTpl.Builder builder,
        Fix32 count
    ) =>
        builder.Maintenance(
            count,
            Products.MaintenanceT3,
            default(Duration),
            default(Percent)
        );
}
