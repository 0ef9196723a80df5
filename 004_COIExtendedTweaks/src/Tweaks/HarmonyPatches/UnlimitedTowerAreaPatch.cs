/*
 * When UnlimitedTowerArea is set, BeginEdit receives an edge limit of 10000 instead of the
 * caller's value; the original always runs.
 */
using HarmonyLib;
using Mafi;
using Mafi.Unity.Ui.Controllers;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches;

[HarmonyPatch(typeof(PolygonAreaSelectionController), "BeginEdit")]
[HarmonyPatchCategory("UnlimitedTowerAreaPatch")]
public static class UnlimitedTowerAreaPatch {
  [HarmonyPrefix]
  public static void Prefix(ref Fix32 maxEdgeSize) {
    if (TweakFlags.UnlimitedTowerArea) {
      maxEdgeSize = (Fix32)10000;
    }
  }
}
