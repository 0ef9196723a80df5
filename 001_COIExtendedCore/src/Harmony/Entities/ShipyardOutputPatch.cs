/*
 * Harmony prefix on the shipyard's simulation update. It pushes held cargo out through the
 * shipyard's connected output ports, then always lets the original update run. For each output
 * port it sends from the first cargo product whose type the port accepts and that actually moves
 * something.
 */
using HarmonyLib;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Buildings.Shipyard;
using Mafi.Core.Entities.Static;
using Mafi.Core.Ports.Io;
using System.Reflection;

namespace COIExtended.Core.Harmony.Entities
{
    [HarmonyPatch]
    [HarmonyPatchCategory("ShipyardOutputPatch")]
    public static class ShipyardOutputPatch
    {
        [HarmonyTargetMethod]
        public static MethodBase TargetMethod()
        {
            // The update method has a dodgy name so this is how we find it, use Reflection this way we don't get
            // angry about hardcoding dodgy names
            return AccessTools.Method(typeof(Shipyard), "Mafi.Core.Entities.IEntityWithSimUpdate.SimUpdate") ??
                AccessTools.DeclaredMethod(typeof(Shipyard), "SimUpdate");
        }

        [HarmonyPrefix]
        public static bool Prefix(Shipyard __instance)
        {
            ImmutableArray<IoPortData> ConnectedOutputPorts = __instance.GetPrivateProperty<ImmutableArray<IoPortData>>("ConnectedOutputPorts");
            if (ConnectedOutputPorts.Length == 0)
            {
                return true;
            }
            else
            {
                // A snapshot of all cargo is taken once and reused for every port.
                var aggregated = new Mafi.Collections.Lyst<ProductQuantity>();
                __instance.PeekAllCargo(aggregated);
                foreach (IoPortData ioPortData in ConnectedOutputPorts)
                {
                    foreach (var productQuantity in aggregated)
                    {
                        if (ioPortData.AllowedProductType == productQuantity.Product.Type)
                        {
                            var productBuffer = __instance.CallAs<IProductBuffer>("getOrCreateCargoBufferFor", productQuantity.Product);
                            if (ioPortData.SendAsMuchAsFromBuffer(productBuffer).IsPositive)
                            {
                                // Each port sends from at most one product buffer per update.
                                break;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
