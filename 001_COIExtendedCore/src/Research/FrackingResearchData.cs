/*
 * Adds one research node that unlocks the fracking well machine, placed under the base game's
 * water recovery node at grid (64, 34).
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Mods;
using Mafi.Core.Research;
using static COIExtended.Core.Research.ResearchNodeProtoBuilderExtensions;

namespace COIExtended.Core.Research
{
    /// <summary>
    /// Implements IModData and keeps no state.
    /// </summary>
    internal class FrackingResearchData : IModData
    {
        /// <summary>
        /// Unlike the other nodes in these files, this one takes its text from the fracking well
        /// entry through UseDescriptionFrom instead of a literal description. The parent lookup
        /// throws if WaterRecovery is not in the database.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Hydraulic Fracturing
            registrator.ResearchNodeProtoBuilder
                .Start(
                    "Fracking",
                    Ids.Research.HydraulicFracturing,
                    ResearchCosts.HydraulicFracturing,
                    "title of a research node in the research tree")
                .UseDescriptionFrom(Ids.Machines.FrackingWell)
                .SetGridPosition(new Vector2i(64, 34))
                .AddParents(new ResearchNodeProto[]
                {
                    registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(
                        Mafi.Base.Ids.Research.WaterRecovery
                    ) // Mafi.Base.Ids.Research.WaterRecovery
                })
                .AddMachineToUnlock(Ids.Machines.FrackingWell)
                .BuildAndAdd();
        }
    }
}
