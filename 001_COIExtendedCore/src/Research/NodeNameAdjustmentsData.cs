/*
 * Renames the base game's VehicleAssembly2 research node to "Bigger Vehicles" while keeping its
 * existing short description.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Localization;
using Mafi.Base;

namespace COIExtended.Core.Research;

internal class NodeNameAdjustmentsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator)
    {
        ProtosDb protosDb = registrator.PrototypesDb;

        var vehicleAssembly2Node = protosDb.GetOrThrow<Proto>(Mafi.Base.Ids.Research.VehicleAssembly2);

        Proto.Str currentStr = vehicleAssembly2Node.Strings;
        // The new string set reuses the node id as its key and copies DescShort, so only the title
        // changes. It is then written by name over the Strings property.
        Proto.Str newName = Proto.CreateStr(Mafi.Base.Ids.Research.VehicleAssembly2, "Bigger Vehicles", currentStr.DescShort, "renamed research node");

        vehicleAssembly2Node.SetPrivateProperty("Strings", newName);
    }
}
