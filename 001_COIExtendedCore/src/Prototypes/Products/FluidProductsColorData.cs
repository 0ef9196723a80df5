/*
 * Looks up each fluid product by id and writes a colour into its graphics. The list matches the
 * fluid array in ProductsRegistration, so every fluid product registered there gets a colour. It
 * must run after that registration, or the lookups throw.
 */
using Mafi;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Products
{
    /// <summary>
    /// Gives Core's fluid products their colours, which pipes, tanks and the flow view show. Runs
    /// after every data class, when all products are registered.
    /// </summary>
    internal class FluidProductsColorData : IModData
    {
        /// <summary>
        /// Most colours are given as three channel values here. Synfuel liquid takes a shared
        /// colour from Ids.Colors instead.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            setColor(registrator, Ids.Products.BrineLithium, new ColorRgba(170, 200, 190));
            setColor(registrator, Ids.Products.BrineConcentrated, new ColorRgba(150, 180, 170));
            setColor(registrator, Ids.Products.BrineSpent, new ColorRgba(120, 130, 125));
            setColor(registrator, Ids.Products.LithiumEluate, new ColorRgba(200, 210, 230));
            setColor(registrator, Ids.Products.HydrogenChloride, new ColorRgba(210, 230, 150));
            setColor(registrator, Ids.Products.ArgonGas, new ColorRgba(190, 160, 230));
            setColor(registrator, Ids.Products.HeliumGas, new ColorRgba(250, 220, 180));
            setColor(registrator, Ids.Products.HeliumCooled, new ColorRgba(170, 220, 250));
            setColor(registrator, Ids.Products.DeuteriumGas, new ColorRgba(120, 160, 250));
            setColor(registrator, Ids.Products.TritiumGas, new ColorRgba(140, 250, 170));
            setColor(registrator, Ids.Products.HeavyWater, new ColorRgba(60, 110, 190));
            setColor(registrator, Ids.Products.ExhaustClean, new ColorRgba(220, 220, 220));
            setColor(registrator, Ids.Products.SynfuelLiquid, Ids.Colors.SynfuelPrimary);
            setColor(registrator, Ids.Products.SynfuelGas, new ColorRgba(120, 190, 150));
            setColor(registrator, Ids.Products.FishOil, new ColorRgba(200, 170, 80));
            setColor(registrator, Ids.Products.CausticSoda, new ColorRgba(235, 235, 245));
            // Olefins is named through ExtraProducts, because it has no entry in Ids.Products.
            setColor(registrator, COIExtended.Base.Products.ExtraProducts.Olefins, new ColorRgba(230, 200, 120));
        }

        /// <summary>
        /// GetOrThrow throws if the id is missing or if the product is not a FluidProductProto.
        /// Color is set through SetPrivateProperty, so the call fails if the graphics type has no
        /// property with that name.
        /// </summary>
        private static void setColor(ProtoRegistrator registrator, ProductProto.ID productId, ColorRgba color)
            => registrator.PrototypesDb.GetOrThrow<FluidProductProto>(productId).Graphics.SetPrivateProperty("Color", color);
    }
}
