using System;
using HarmonyLib;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Products;
using Mafi.Core.SpaceProgram;
using Mafi.Core.Prototypes;

namespace COIExtended.Core.Harmony;

/// <summary>
/// Harmony patch for OrbitManager to allow satellite products to be
/// delivered via rockets from outside the network.
/// This adds satellite products (SolarSatellite, CommsSatellite, etc.) 
/// to the list of allowed cargo products.
/// </summary>
[HarmonyPatch(typeof(OrbitManager))]
[HarmonyPatchCategory("OrbitManagerPatch")]
public static class OrbitManagerPatch
{
    /// <summary>
    /// Postfix for GetAllAllowedCargo method.
    /// Adds satellite products to the list of allowed cargo products
    /// that can be delivered via rockets.
    /// </summary>
    /// <param name="__result">Reference to the result ImmutableArray that we'll add satellite products to</param>
    /// <param name="___m_protosDb">Private field containing the prototype database</param>
    [HarmonyPatch("GetAllAllowedCargo")]
    [HarmonyPostfix]
    public static void GetAllAllowedCargo_Postfix(
        ref ImmutableArray<ProductProto> __result,
        ProtosDb ___m_protosDb)
    {
        ProductProto solarSatellite;
        // TryGetProto is used because a satellite proto may not exist in the loaded data. Missing
        // ones are simply skipped.
        if (___m_protosDb.TryGetProto(Ids.Products.SolarSatellite, out solarSatellite))
        {
            // The Contains check keeps the array free of duplicates when the game already allows a
            // product or the method runs more than once.
            if (!__result.Contains(solarSatellite))
            {
                // ImmutableArray.Add returns a new array, so the result has to be assigned back
                // through the ref parameter.
                __result = __result.Add(solarSatellite);
                Log.Info($"OrbitManagerPatch: Added {solarSatellite.Id} to allowed cargo");
            }
        }
        
        ProductProto highNiProduct;
        if (___m_protosDb.TryGetProto(Ids.Products.SolarSatelliteHighNi, out highNiProduct))
        {
            if (!__result.Contains(highNiProduct))
            {
                __result = __result.Add(highNiProduct);
                Log.Info($"OrbitManagerPatch: Added {highNiProduct.Id} to allowed cargo");
            }
        }
        
        ProductProto commsSatellite;
        if (___m_protosDb.TryGetProto(Ids.Products.CommsSatellite, out commsSatellite))
        {
            if (!__result.Contains(commsSatellite))
            {
                __result = __result.Add(commsSatellite);
                Log.Info($"OrbitManagerPatch: Added {commsSatellite.Id} to allowed cargo");
            }
        }
        
        ProductProto relaySatellite;
        if (___m_protosDb.TryGetProto(Ids.Products.RelaySatellite, out relaySatellite))
        {
            if (!__result.Contains(relaySatellite))
            {
                __result = __result.Add(relaySatellite);
                Log.Info($"OrbitManagerPatch: Added {relaySatellite.Id} to allowed cargo");
            }
        }
        
        ProductProto supercomputerSatellite;
        if (___m_protosDb.TryGetProto(Ids.Products.SupercomputerSatellite, out supercomputerSatellite))
        {
            if (!__result.Contains(supercomputerSatellite))
            {
                __result = __result.Add(supercomputerSatellite);
                Log.Info($"OrbitManagerPatch: Added {supercomputerSatellite.Id} to allowed cargo");
            }
        }
    }

    /// <summary>
    /// Postfix for CanRocketDeliverCargo method.
    /// Forces return true when checking satellite products to bypass
    /// the "no rocket can deliver this cargo" check.
    /// </summary>
    /// <param name="__result">Reference to the result boolean that we'll override for satellite products</param>
    /// <param name="pq">The ProductQuantity being checked for delivery capability</param>
    [HarmonyPatch("CanRocketDeliverCargo")]
    [HarmonyPostfix]
    public static void CanRocketDeliverCargo_Postfix(
        ref bool __result,
        ProductQuantity pq)
    {
        // If the product is a satellite, allow rocket delivery regardless of standard checks
        if (IsSatelliteProduct(pq.Product.Id))
        {
            // Overrides the game's verdict for the five satellite IDs only. Every other product
            // keeps the original result.
            __result = true;
            Log.Info($"OrbitManagerPatch: Allowing rocket delivery for satellite product {pq.Product.Id}");
        }
    }

    /// <summary>
    /// Checks if a product ID corresponds to a satellite product.
    /// </summary>
    /// <param name="productId">The product ID to check</param>
    /// <returns>True if the product is a satellite product, false otherwise</returns>
    private static bool IsSatelliteProduct(ProductProto.ID productId)
    {
        // This list must match the products added in GetAllAllowedCargo, or a product could be
        // allowed as cargo yet fail the delivery check.
        return productId == Ids.Products.SolarSatellite ||
               productId == Ids.Products.SolarSatelliteHighNi ||
               productId == Ids.Products.CommsSatellite ||
               productId == Ids.Products.RelaySatellite ||
               productId == Ids.Products.SupercomputerSatellite;
    }
}
