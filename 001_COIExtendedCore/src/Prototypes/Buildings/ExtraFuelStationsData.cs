/*
 * Registers three fuel station prototypes that share one layout, cost entry and set of numeric
 * arguments, and differ only in their id, display name and the fuel product they take.
 */
using Mafi;
using Mafi.Core.Buildings.FuelStations;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Registers the fourth tier of fuel stations for diesel, hydrogen and synfuel. They hold twice
    /// the fuel of the third tier and serve more trucks at once.
    /// </summary>
    internal class ExtraFuelStationsData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Each call adds one prototype. Every fuel product must already be in the prototype
            // database when this runs, since addStation looks it up with GetOrThrow.
            addStation(registrator, Ids.Buildings.FuelStationT4, "Fuel station IV", Mafi.Base.Ids.Products.Diesel);
            addStation(registrator, Ids.Buildings.FuelStationHydrogenT4, "Hydrogen fuel station IV", Mafi.Base.Ids.Products.Hydrogen);
            addStation(registrator, Ids.Buildings.FuelStationSynfuelT4, "Synfuel fuel station IV", Ids.Products.SynfuelLiquid);
        }

        /// <summary>
        /// The prefab and icon paths come from id.Value, so each station's assets must be named
        /// after its id.
        /// </summary>
        private static void addStation(ProtoRegistrator registrator, StaticEntityProto.ID id, string name, ProductProto.ID fuelId)
        {
            // All three stations read the same Costs.Buildings.FuelStationT4 entry, so changing it
            // changes every station here.
            registrator.PrototypesDb.Add(new FuelStationProto(id, Proto.CreateStr(id, name, "Refuels vehicles that come near it."),
                registrator.LayoutParser.ParseLayoutOrThrow("A@>[3][3][3][3]", "   [3][3][3][3]", "   [3][3][3][3]"),
                Costs.Buildings.FuelStationT4.MapToEntityCosts(registrator), registrator.PrototypesDb.GetOrThrow<ProductProto>(fuelId),
                new Quantity(1200), 6,
                new LayoutEntityProto.Gfx("Assets/Core/Buildings/" + id.Value + ".prefab", "Assets/Core/Icons/" + id.Value + ".png",
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Buildings))));
        }
    }
}
