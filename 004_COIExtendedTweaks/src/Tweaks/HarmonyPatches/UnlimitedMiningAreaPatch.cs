/*
 * When TweakFlags.UnlimitedMiningArea is set, the prefix computes the range itself from the Min
 * and Max of the two coordinates, each passed through TerrainDesignation.GetOrigin, and skips the
 * original.
 */
using System.Linq;
using HarmonyLib;
using Mafi;
using Mafi.Core.Terrain.Designation;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches;

[HarmonyPatch(typeof(TerrainDesignationsManager), "GetCanonicalDesignationRange")]
[HarmonyPatchCategory("UnlimitedMiningAreaPatch")]
public static class UnlimitedMiningAreaPatch {
  [HarmonyPrefix]
  public static bool Prefix(Tile2i fromCoord,
                            Tile2i toCoord,
                            out Tile2i minCoord,
                            out Tile2i maxCoord) {
    if (TweakFlags.UnlimitedMiningArea) {
      minCoord = TerrainDesignation.GetOrigin(fromCoord.Min(toCoord));
      maxCoord = TerrainDesignation.GetOrigin(fromCoord.Max(toCoord));

      return false;
    }

    // C# requires out parameters to be assigned; the original method then fills in the real
    // values.
    minCoord = default;
    maxCoord = default;

    return true;
  }
}
