/*
 * Keeps three fixed id arrays, one for each product kind. A single extension method goes through
 * them in turn and adds a loose, fluid or countable prototype for each id. The name and the icon
 * path both come from the id's text after the "Product_" prefix, so adding a product needs only
 * its id in the right array and an icon at the matching path.
 */
using System.Linq;
using System.Text.RegularExpressions;
using COIExtended.Base.Products;
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core
{
    /// <summary>
    /// Registers Core's new products, each of the kind that the ports of its recipes carry: loose
    /// (ores, powders, salts), fluid (brines, gases, synfuels, oils) or countable (everything packed
    /// or assembled). The cargo ship queue and the natural gas in the ground are virtual products that
    /// their own data classes register.
    /// </summary>
    public static class ProductsRegistration
    {
        /// <summary>
        /// Each id goes into exactly one of the three arrays. The array picks the prototype class,
        /// and so which ports can carry the product.
        /// </summary>
        private static readonly ProductProto.ID[] s_loose =
        {
            Ids.Products.CobaltPowder, Ids.Products.EnrichedLi6, Ids.Products.EnrichedLi7, Ids.Products.FishScales,
            Ids.Products.LithiumCarbonate, Ids.Products.LithiumChloride, Ids.Products.ManganeseFlakes, Ids.Products.NMCPrecursorMix,
            Ids.Products.NickelOre, Ids.Products.NickelOreCrushed, Ids.Products.NickelOrePowder, Ids.Products.SaltMixImpure,
            Ids.Products.SiliconWaferBroken, Ids.Products.SodaAsh,
        };

        /// <summary>
        /// FluidProductsColorData colours exactly these seventeen fluids, so a fluid added here
        /// also needs an entry there.
        /// </summary>
        private static readonly ProductProto.ID[] s_fluid =
        {
            Ids.Products.ArgonGas, Ids.Products.BrineConcentrated, Ids.Products.BrineLithium, Ids.Products.BrineSpent,
            Ids.Products.CausticSoda, Ids.Products.DeuteriumGas, Ids.Products.ExhaustClean, Ids.Products.FishOil,
            Ids.Products.HeavyWater, Ids.Products.HeliumCooled, Ids.Products.HeliumGas, Ids.Products.HydrogenChloride,
            Ids.Products.LithiumEluate, Ids.Products.SynfuelGas, Ids.Products.SynfuelLiquid, Ids.Products.TritiumGas,
            ExtraProducts.Olefins,
        };

        private static readonly ProductProto.ID[] s_countable =
        {
            Ids.Products.AlnicoIngot, Ids.Products.AluminumFoil, Ids.Products.Anchovies, Ids.Products.BatteryPackLithium,
            Ids.Products.CathodeHighNi, Ids.Products.CathodeNMC, Ids.Products.Cod, Ids.Products.CommsSatellite,
            Ids.Products.DTFusionFuelRods, Ids.Products.DTFusionFuelRodsSpent, Ids.Products.FoodCanEmpty, Ids.Products.FoodCanFish,
            Ids.Products.FoodCanFruit, Ids.Products.FoodCanPack, Ids.Products.FoodCanVegetables, Ids.Products.LabEquipment5,
            Ids.Products.Mackerel, Ids.Products.MechanicalPartsT2, Ids.Products.MnSteelIngot, Ids.Products.RawFish,
            Ids.Products.RelaySatellite, Ids.Products.Sardines, Ids.Products.SatelliteThruster, Ids.Products.SolarSatellite,
            Ids.Products.SolarSatelliteHighNi, Ids.Products.SupercomputerSatellite, Ids.Products.Swordfish, Ids.Products.Tuna,
        };

        /// <summary>
        /// Registers every loose id first, then every fluid id, then every countable id. Each id
        /// produces one prototype.
        /// </summary>
        public static void RegisterAllProducts(this ProtoRegistrator registrator)
        {
            foreach (ProductProto.ID id in s_loose)
                registrator.PrototypesDb.Add(new LooseProductProto(id, strings(id), graphics(id)));
            foreach (ProductProto.ID id in s_fluid)
                registrator.PrototypesDb.Add(new FluidProductProto(id, strings(id), graphics(id)));
            foreach (ProductProto.ID id in s_countable)
                registrator.PrototypesDb.Add(new CountableProductProto(id, strings(id), graphics(id)));
        }

        /// <summary>The name from the id: "Product_BrineLithium" is "Brine lithium".</summary>
        private static Proto.Str strings(ProductProto.ID id)
        {
            // The regex puts a space before each capital that follows a lowercase letter or a
            // digit, so "FoodCanFish" becomes "Food Can Fish". A capital that follows another
            // capital gets no space.
            string words = Regex.Replace(name(id), "(?<=[a-z0-9])(?=[A-Z])", " ");
            // Keeps the first character as it is and lowercases the rest, which turns "Food Can
            // Fish" into "Food can fish".
            return Proto.CreateStr(id, words[0] + words.Substring(1).ToLowerInvariant());
        }

        /// <summary>
        /// No prefab path is given, only an icon under Assets/Core/Products named after the
        /// product.
        /// </summary>
        private static ProductProto.Gfx graphics(ProductProto.ID id)
            => new ProductProto.Gfx(Option<string>.None, "Assets/Core/Products/" + name(id) + ".png");

        /// <summary>
        /// Drops as many leading characters as "Product_" has, without checking that the id really
        /// starts with that prefix.
        /// </summary>
        private static string name(ProductProto.ID id) => id.Value.Substring("Product_".Length);
    }
}
