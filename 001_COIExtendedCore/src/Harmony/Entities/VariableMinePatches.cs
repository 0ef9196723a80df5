/*
 * Harmony postfix on WorldMapMine's Product getter. For a VariableMineEntity it substitutes the
 * mine's CurrentProduct.
 */
using COIExtended.Core.World.VariableMineEntity;
using HarmonyLib;
using Mafi.Core.World.Entities;

namespace COIExtended.Core.Harmony.Entities
{
    [HarmonyPatch]
    [HarmonyPatchCategory("VariableMinePatches")]
    public static class VariableMinePatches
    {
        [HarmonyPatch(typeof(WorldMapMine), nameof(WorldMapMine.Product), MethodType.Getter)]
        [HarmonyPostfix]
        public static void ProductGetterPostfix(ref WorldMapMine __instance, ref Mafi.Core.Products.ProductProto __result)
        {
            // Other mines keep the original result.
            if (__instance is VariableMineEntity variableMine)
            {
                __result = variableMine.CurrentProduct;
            }
        }
    }
}
