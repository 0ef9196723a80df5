namespace COIExtended.Core;

using Mafi.Localization;

/// <summary>
/// Localized strings for the fish farm panel. The first argument of Loc.Str is the key and has to
/// stay unique and stable, the second is the English fallback text, and the third is the note for
/// translators.
/// </summary>
public static class Tr {
  // Fishing Farm plate
  public static readonly LocStr FishFarm_Title =
    Loc.Str("FishFarm_Title", "Fishing Details", "fish farm");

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
  /// Both slot tooltips warn about picking the same fish twice. If that penalty rule changes, both
  /// texts have to be updated together.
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

  // Satellite control center inspector
  public static readonly LocStr TotalSatellites =
    Loc.Str("SatelliteControlCenter__TotalSatellites", "Total Satellites", "total number of satellites in the network");

  public static readonly LocStr NetworkHealth =
    Loc.Str("SatelliteControlCenter__NetworkHealth", "Network Health", "health of the satellite network");

  public static readonly LocStr TotalPowerGeneration =
    Loc.Str("SatelliteControlCenter__TotalPowerGeneration", "Total Power Capacity", "power capacity of the satellite network");

  public static readonly LocStr TotalComputingGeneration =
    Loc.Str("SatelliteControlCenter__TotalComputingGeneration", "Total Computing Capacity", "computing capacity of the satellite network");

  public static readonly LocStr TotalPowerAllocated =
    Loc.Str("SatelliteControlCenter__TotalPowerAllocated", "Total Power Allocated", "power allocated to receivers");

  public static readonly LocStr TotalComputingAllocated =
    Loc.Str("SatelliteControlCenter__TotalComputingAllocated", "Total Computing Allocated", "computing allocated to receivers");

  public static readonly LocStr TotalReceivers =
    Loc.Str("SatelliteControlCenter__TotalReceivers", "Total Receivers", "number of satellite receivers");

  public static readonly LocStr ActiveReceivers =
    Loc.Str("SatelliteControlCenter__ActiveReceivers", "Active Receivers", "number of receivers aligned with the network");

  public static readonly LocStr NetworkOverview =
    Loc.Str("SatelliteControlCenter__NetworkOverview", "Network Overview", "title of the satellite network panel");

  public static readonly LocStr DeployAll =
    Loc.Str("SatelliteControlCenter__DeployAll", "Deploy All", "button deploying every stored satellite of a type");

  public static readonly LocStr AutoDeploy =
    Loc.Str("SatelliteControlCenter__AutoDeploy", "Auto-Deploy", "button toggling automatic deployment");

  public static readonly LocStr AutoDeployTooltip =
    Loc.Str("SatelliteControlCenter__AutoDeployTooltip", "Automatically deploy satellites to reach target count", "tooltip of the auto-deploy button");

  public static readonly LocStr MaxComputing =
    Loc.Str("SatelliteControlCenter__MaxComputing", "Max Computing", "computing capacity of a satellite type");

  public static readonly LocStr MaxPower =
    Loc.Str("SatelliteControlCenter__MaxPower", "Max Power", "power capacity of a satellite type");

  public static readonly LocStr Allocated =
    Loc.Str("SatelliteControlCenter__Allocated", "Allocated", "amount allocated to receivers");

  public static readonly LocStr Receivers =
    Loc.Str("SatelliteControlCenter__Receivers", "Receivers", "receivers aligned out of all receivers");

  public static readonly LocStr Stored =
    Loc.Str("SatelliteControlCenter__Stored", "Stored", "satellites stored in orbit");

  public static readonly LocStr Deployed =
    Loc.Str("SatelliteControlCenter__Deployed", "Deployed", "satellites deployed in the network");

  public static readonly LocStr Target =
    Loc.Str("SatelliteControlCenter__Target", "Target", "target count of deployed satellites");

  public static readonly LocStr FailureRate =
    Loc.Str("SatelliteControlCenter__FailureRate", "Failure Rate", "monthly satellite failure rate");

  public static readonly LocStr HealthImpact =
    Loc.Str("SatelliteControlCenter__HealthImpact", "Health Impact", "network health lost per lost satellite");

  public static readonly LocStr SatelliteInventory =
    Loc.Str("SatelliteControlCenter__SatelliteInventory", "Satellite Inventory", "title of the satellite inventory panel");

  public static readonly LocStr SatelliteInventoryTooltip =
    Loc.Str("SatelliteControlCenter__SatelliteInventoryTooltip", "Manage satellite deployment from storage. Satellites arrive via rocket launches.", "tooltip of the satellite inventory panel");

  public static readonly LocStr NoSatellites =
    Loc.Str("SatelliteControlCenter__NoSatellites", "No satellites in orbit or storage", "shown when the network has no satellites");

  public static readonly LocStr LaunchRocketsPrompt =
    Loc.Str("SatelliteControlCenter__LaunchRocketsPrompt", "Launch rockets with satellites to expand network", "prompt shown when the network has no satellites");

  // Satellite receiver inspector
  public static readonly LocStr ReceiverModeTitle =
    Loc.Str("SatelliteReceiver__Mode", "Receiver Mode", "title of the satellite receiver's mode picker");

  public static readonly LocStr ReceiverModeTooltip =
    Loc.Str("SatelliteReceiver__ModeTooltip", "The satellite network this receiver aligns with, and what it receives from it", "tooltip of the satellite receiver's mode picker");

  /// <summary>
  /// These strings are cast to LocStrFormatted because the toolbar button takes formatted strings.
  /// The double underscore in the keys marks the nested class scope.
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
