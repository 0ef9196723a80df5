/*
 * Holds the localized strings shown by the fishing farm panel, the satellite receiver inspector
 * and the transport flow view toolbar button. Each value is built from a lookup key, default
 * English text and a short context note.
 */
namespace COIExtended.Core;

using Mafi.Localization;

public static class Tr {
  // Fishing Farm plate
  public static readonly LocStr FishFarm_Title =
    Loc.Str("FishFarm_Title", "Fishing Details", "fish farm");

  /// <summary>
  /// The key string is what a translation entry is matched by, so renaming it detaches any existing
  /// translations while the English default keeps showing.
  /// </summary>
  public static readonly LocStr FishFarm_TitleTooltip =
    Loc.Str("FishFarm_TitleTooltip", "Fish Farm", "fish farm");
      
  public static readonly LocStr FishFarm_BaitUsage_Title =
    Loc.Str("FishFarm_BaitUsage_Title", "Bait Usage", "bait usage");
      
  public static readonly LocStr FishFarm_BaitUsage_Tooltip =
    Loc.Str("FishFarm_BaitUsage_Tooltip", "Enable/disable bait usage", "enable/disable bait usage");
      
  public static readonly LocStr FishFarm_BaitSelection_Title =
    Loc.Str("FishFarm_BaitSelection_Title", "Select Bait", "select bait");
      
  public static readonly LocStr FishFarm_BaitSelection_Tooltip =
    Loc.Str("FishFarm_BaitSelection_Tooltip", "Select the bait type to use", "select bait type");
      
  // Tooltip for the low catch rate indicator
  public static readonly LocStr FishFarm_LowCatchRate =
    Loc.Str("FishFarm_LowCatchRate", "Low Catch Rate", "low catch rate");

  public static readonly LocStr FishFarm_CatchRate_Tooltip =
    Loc.Str("FishFarm_CatchRate_Tooltip", "Catch Rate", "catch rate");
      
  public static readonly LocStr FishFarm_BaitUsageRate_Tooltip =
    Loc.Str("FishFarm_BaitUsageRate_Tooltip", "Bait Usage Rate", "bait usage rate");
      
  // fish selection dropdowns
  public static readonly LocStr FishFarm_FishTypeA_Title =
    Loc.Str("FishFarm_FishTypeA_Title", "Fish Type A", "fish type A selection");
      
  /// <summary>
  /// The penalty note is only tooltip text. Nothing in these strings applies a penalty when both
  /// slots hold the same fish type.
  /// </summary>
  public static readonly LocStr FishFarm_FishTypeA_Tooltip =
    Loc.Str(
      "FishFarm_FishTypeA_Tooltip",
      "Select the fish type for output slot A. (NOTE: If you select the same fish type in both slots you will incur a penalty)",
      "select fish type A"
    );
      
  public static readonly LocStr FishFarm_FishTypeB_Title =
    Loc.Str("FishFarm_FishTypeB_Title", "Fish Type B", "fish type B selection");
      
  public static readonly LocStr FishFarm_FishTypeB_Tooltip =
    Loc.Str(
      "FishFarm_FishTypeB_Tooltip",
      "Select the fish type for output slot B. (NOTE: If you select the same fish type in both slots you will incur a penalty)",
      "select fish type B"
    );

  // Satellite receiver inspector
  public static readonly LocStr ReceiverModeTitle =
    Loc.Str("SatelliteReceiver__Mode", "Receiver Mode", "title of the satellite receiver's mode picker");

  /// <summary>
  /// These receiver keys use a double-underscore prefix style that differs from the FishFarm_
  /// entries, so new receiver strings should follow this pattern to sit with them.
  /// </summary>
  public static readonly LocStr ReceiverModeTooltip =
    Loc.Str("SatelliteReceiver__ModeTooltip", "The satellite network this receiver aligns with, and what it receives from it", "tooltip of the satellite receiver's mode picker");

  /// <summary>
  /// Strings here are cast to LocStrFormatted once when the class initializes. Callers that need
  /// the formatted type can then use them directly without converting on each use.
  /// </summary>
  public static class FlowView {
    // Flow View Button Tooltips
    public static readonly LocStrFormatted Title = (LocStrFormatted)Loc.Str(
      "FlowView__Title",
      "Transport Flow View",
      "Toolbar button title for transport flow visualization"
    );

    public static readonly LocStrFormatted Tooltip = (LocStrFormatted)Loc.Str(
      "FlowView__Tooltip",
      "Visualize transport flow with directional arrows showing product movement direction",
      "Tooltip for flow view toolbar button"
    );
  }
}
