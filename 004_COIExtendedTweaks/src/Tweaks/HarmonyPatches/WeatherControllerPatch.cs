/*
 * After WeatherController's initState runs, applies the rendering flags once. Clouds and weather
 * effects are switched off through public setters, and fog through a private controller.
 */
using COIExtended.Tweaks.Extensions;
using HarmonyLib;
using Mafi;
using Mafi.Unity.Weather;

namespace COIExtended.Tweaks.Tweaks.HarmonyPatches;

[HarmonyPatch(typeof(WeatherController), "initState")]
[HarmonyPatchCategory("WeatherControllerPatch")]
public static class WeatherControllerPatch {
  [HarmonyPostfix]
  public static void Postfix(WeatherController __instance) {
    if (TweakFlags.DisableCloudRendering) {
      __instance.SetCloudsEnabled(false);
    }

    if (TweakFlags.DisableWeatherRendering) {
      __instance.SetWeatherEffectsVisibility(false);
    }

    if (TweakFlags.DisableFogRendering) {
      // The fog controller is read by reflection and its method is called by name, so a missing
      // field is only logged.
      object fogController =
          __instance.UniversalGetPrivateProperty<object>("m_fogController");

      if (fogController != null) {
        fogController.Call("SetFogRenderingState", false);
      } else {
        Log.Error("WeatherControllerPatch: Failed to retrieve m_fogController");
      }
    }
  }
}
