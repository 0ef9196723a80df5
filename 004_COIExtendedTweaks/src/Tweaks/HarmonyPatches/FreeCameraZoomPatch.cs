/*
 * When TweakFlags.FreeCameraEnabled is set, the prefix replaces the orbit camera's radius setter
 * and skips the original; otherwise the original runs unchanged.
 */
using COIExtended.Tweaks.Extensions;
using HarmonyLib;
using Mafi;
using Mafi.Core.UiState;
using Mafi.Unity.Camera;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches {
  [HarmonyPatch(typeof(OrbitalCameraModel), "SetOrbitRadius")]
  [HarmonyPatchCategory("FreeCameraZoomPatch")]
  public static class FreeCameraZoomPatch {
    [HarmonyPrefix]
    public static bool Prefix(RelTile1f radius,
                              OrbitalCameraModel __instance,
                              ref UiCameraState ___m_state) {
      if (TweakFlags.FreeCameraEnabled) {
        RelTile1f minPivotDistance =
            __instance.UniversalGetPrivateProperty<RelTile1f>("m_minPivotDistance");
        // The radius is clamped only from below, so radius 3 with a minimum of 5 becomes 5, and no
        // upper limit is applied.
        ___m_state.CameraPose.OrbitRadius = radius.Max(minPivotDistance);

        return false;
      }

      return true;
    }
  }
}
