// Stand-in for the base game (not the game's code): registers one plain proto for each base id
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;

namespace Mafi.Base
{
    public static partial class Ids
    {
        public static partial class Buildings
        {
            public static readonly Proto.ID UniversalProductsSink = new Proto.ID("UniversalProductsSink");
            public static readonly Proto.ID UniversalProductsSource = new Proto.ID("UniversalProductsSource");
        }

        public static partial class ToolbarCategories
        {
            public static readonly Proto.ID Storages = new Proto.ID("Storages");
        }
    }
}
