/*
 * Adds a single research node under the base game's sixth vehicle cap increase. It unlocks three
 * fuel station layouts at once: FuelStationT4, FuelStationHydrogenT4 and FuelStationSynfuelT4.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Mods;
using Mafi.Core.Research;
using static COIExtended.Core.Research.ResearchNodeProtoBuilderExtensions;

namespace COIExtended.Core.Research
{
    /// <summary>
    /// Implements IModData and holds no fields, so the registrator passed to RegisterData is its
    /// only input.
    /// </summary>
    internal class FuelStationsResearch : IModData
    {
        /// <summary>
        /// Builds and adds the node in one builder chain. GetOrThrow raises an exception if
        /// VehicleCapIncrease6 is not yet in the database, which stops the node from being added.
        /// The position (152, 35) only places the node on the tree; the parent link alone decides
        /// what must be researched first.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Fuel Stations IV
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Fuel Stations IV",
                    Ids.Research.FuelStationsT4,
                    ResearchCosts.FuelStationsT4,
                "title of a research node in the research tree")
                .Description(
                    "Fuel Stations IV research unlocks massive fuel stations that support diesel, hydrogen, and synfuel, catering to heavy-duty vehicles. These advanced stations maximize refueling throughput, streamlining logistics for sprawling factory operations. Built on prior vehicle capacity upgrades, they boost efficiency in your industrial transport network.",
                    "description of a research node in the research tree")
                .SetGridPosition(new Vector2i(152, 35))
                .AddLayoutEntityToUnlock(Ids.Buildings.FuelStationT4)
                .AddLayoutEntityToUnlock(Ids.Buildings.FuelStationHydrogenT4)
                .AddLayoutEntityToUnlock(Ids.Buildings.FuelStationSynfuelT4)
                .AddParents(new ResearchNodeProto[]
                {
                    registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                        Mafi.Base.Ids.Research.VehicleCapIncrease6
                    ) // Mafi.Base.Ids.Research.VehicleCapIncrease6
                })
                .BuildAndAdd();
        }
    }
}
