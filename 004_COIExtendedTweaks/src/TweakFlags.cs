namespace COIExtended.Tweaks;

/// <summary>
///     The tweaks switched on in the Tweaks window and read by the patches. They start off and are
///     not saved.
/// </summary>
public static class TweakFlags {
    public static bool FreeCameraEnabled;
    public static bool UnlimitedMiningArea;
    public static bool UnlimitedTowerArea;
    public static bool DisableCloudRendering;
    public static bool DisableFogRendering;
    public static bool DisableWeatherRendering;
}
