/*
 * Console commands for inspecting and patching live game state. FixBrokenVillages walks every
 * world map location and finds villages whose quick trades require more reputation than the
 * village prototype allows. It lowers that requirement through reflection and collects details in
 * a buffer that is logged only when something changed. DEBUG_AddNewDiscovery raises the satellite
 * manager's pending discovery count through a private member, and PrintCategoryOfLabs logs the
 * research category of each lab prototype. The three dependencies are set once in the constructor
 * and only read afterwards.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using COIExtended.Core;
using COIExtended.Core.Space;
using Mafi;
using Mafi.Core.Buildings.ResearchLab;
using Mafi.Core.Console;
using Mafi.Core.Prototypes;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Core.World.QuickTrade;

namespace COIExtended.Core;

[GlobalDependency(RegistrationMode.AsEverything)]
internal class CoreConsoleCommands
{
    private readonly SatellitesManager m_satelliteManager;
    private readonly ProtosDb m_protosDb;
    private readonly WorldMapManager m_mapManager;

    internal CoreConsoleCommands(
        SatellitesManager satelliteManager,
        ProtosDb protosDb,
        WorldMapManager mapManager
    )
    {
        m_satelliteManager = satelliteManager;
        m_protosDb = protosDb;
        m_mapManager = mapManager;
    }

    /// <summary>
    /// Fixes broken villages with quick trades that have unreachable reputation requirements.
    /// This command scans all villages and fixes serialized (existing) quick trades.
    /// </summary>
    [ConsoleCommand]
    public GameCommandResult FixBrokenVillages()
    {
        // serializedFixes counts patched trades, and villagesFixed counts villages with at least
        // one patched trade; the zero check after the loop picks the returned message from them.
        int serializedFixes = 0;
        int villagesFixed = 0;
        var logMessages = new StringBuilder();

        foreach (WorldMapLocation location in m_mapManager.Map.Locations)
        {
            // Locations without an entity, or whose entity is not a village, are skipped.
            if (!location.Entity.HasValue)
                continue;
            if (location.Entity.Value is not WorldMapVillage village)
                continue;

            int maxReputation = village.Prototype.MaxReputation;
            bool villageNeedsFix = false;

            // Fix existing (serialized) quick trades
            foreach (var qt in village.QuickTrades)
            {
                var proto = qt.Prototype;
                int reputationNeeded = proto.MinReputationRequired;

                // Example: a trade requiring 5 in a village whose maximum is 3 can never unlock;
                // its requirement is set to 3, so it unlocks at the village's top reputation.
                if (reputationNeeded > maxReputation)
                {
                    logMessages.AppendLine(
                        $"Village '{village.Id}' at {village.Location.Id}: "
                            + $"Trade '{proto.Id}' requires rep {reputationNeeded}, max is {maxReputation}"
                    );

                    // Fix the prototype's MinReputationRequired
                    var field = typeof(QuickTradePairProto).GetField(
                        "MinReputationRequired",
                        BindingFlags.Public | BindingFlags.Instance
                    );
                    // The value is written into the prototype object returned by qt.Prototype, not
                    // into the trade itself; if no public instance field of that name exists, only
                    // a warning is logged and nothing is counted.
                    if (field != null)
                    {
                        field.SetValue(proto, maxReputation);
                        serializedFixes++;
                        villageNeedsFix = true;

                        Log.Info(
                            $"Fixed serialized quick trade '{proto.Id}' in village '{village.Id}': "
                                + $"MinReputationRequired {reputationNeeded} -> {maxReputation}"
                        );
                    }
                    else
                    {
                        Log.Warning(
                            "Could not find MinReputationRequired field on QuickTradePairProto"
                        );
                    }
                }
            }

            if (villageNeedsFix)
                villagesFixed++;
        }

        // With no fixes the collected text is empty, so it is not logged.
        if (serializedFixes == 0)
        {
            return GameCommandResult.Success(
                "No broken villages found. All serialized quick trades have valid reputation requirements."
            );
        }

        Log.Info(logMessages.ToString());

        return GameCommandResult.Success(
            $"Fixed {serializedFixes} serialized quick trade(s) across {villagesFixed} village(s). "
                + $"Save your game to persist fixes. Details logged."
        );
    }

    [ConsoleCommand]
    public GameCommandResult DEBUG_AddNewDiscovery()
    {
        // Reads the public PendingDiscoveries count and writes that value plus one back through
        // the private member named here, so each call adds one discovery.
        ReflectionExtensions.SetPrivateProperty<int>(
            m_satelliteManager,
            "m_pendingDiscoveries",
            m_satelliteManager.PendingDiscoveries + 1
        );

        return GameCommandResult.Success("Added new discovery!");
    }

    [ConsoleCommand]
    public GameCommandResult PrintCategoryOfLabs()
    {
        // Logs one line per research lab prototype in the database, showing the category Id
        // followed by the category's string form.
        foreach (ResearchLabProto lab in m_protosDb.All<ResearchLabProto>())
        {
            Log.Info($"Lab protos category {lab.UpointsCategory.Id} {lab.UpointsCategory}");
        }
        return GameCommandResult.Success("Printed all research lab categories to log.");
    }
}
