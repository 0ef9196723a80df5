/*
 * Each value is a compile-time const, so code in another assembly that reads one keeps the old
 * number until it is rebuilt.
 */
namespace COIExtended.Core.Research
{
    /// <summary>
    /// Research durations in months of the nodes Core adds or rebuilds. A node's cost grows with its
    /// depth in the tree: the early nodes Core rebuilds stay close to the base game, the late-game
    /// branches (synfuel, fusion, satellites) cost the most.
    /// </summary>
    public static class ResearchCosts
    {
        /// <summary>
        /// RetainingWalls and FishingDock at 3 are the smallest values here; nothing in this class
        /// makes a later tier cost more than an earlier one.
        /// </summary>
        public const int RetainingWalls = 3;
        public const int VehicleCapIncrease2 = 4;
        /// <summary>
        /// The fishing dock tiers rise from 3 to 8 to 16.
        /// </summary>
        public const int FishingDock = 3;
        public const int FishingDock2 = 8;
        public const int FishingDock3 = 16;
        /// <summary>
        /// The ship tiers step together: armor, radar, weapons and Engine3 all cost 10 at tier 3,
        /// the tier 4 parts 16, and the tier 5 parts 24.
        /// </summary>
        public const int ShipArmor3 = 10;
        public const int ShipRadar3 = 10;
        public const int ShipWeapons3 = 10;
        public const int Engine3 = 10;
        public const int Engine4 = 16;
        public const int ShipWeapons4 = 16;
        public const int ShipArmor4 = 16;
        public const int ShipFuelTankUpgrade2 = 12;
        public const int Engine5 = 24;
        public const int ShipWeapons5 = 24;
        public const int CargoShipDrydock = 14;
        public const int ShipyardT2 = 14;
        public const int MegaCargoShips = 20;
        public const int HydraulicFracturing = 12;
        public const int FuelStationsT4 = 16;
        public const int HydrocrackingOil = 12;
        /// <summary>
        /// The synfuel nodes cost 20 to 22, except SynfuelRockets at 30.
        /// </summary>
        public const int SynfuelRefining = 20;
        public const int SynfuelGenerator = 20;
        public const int HighPressureBoilers = 20;
        public const int SynfuelCargoShips = 22;
        public const int SynfuelLocomotives = 22;
        public const int SynfuelRockets = 30;
        public const int SynfuelVehicles = 22;
        public const int SuperDistillation = 24;
        public const int ResearchLab6 = 30;
        public const int Overclocking = 16;
        public const int OceanicMaterials = 14;
        public const int IonExtraction = 18;
        public const int CarbonateChemistry = 20;
        public const int BatteryChemistry = 24;
        public const int AlloyRefinementT1 = 16;
        public const int LadleFurnaceScrapRecycling = 18;
        public const int SiliconRecovery = 20;
        public const int MaintenanceDepotT4 = 24;
        public const int SupercriticalTurbines = 26;
        public const int IsotopeEnrichment = 28;
        /// <summary>
        /// FusionIgnition and SatelliteNetwork share 36, the largest value in the class.
        /// </summary>
        public const int FusionIgnition = 36;
        public const int OrbitalAssembly = 32;
        public const int SatelliteNetwork = 36;
    }
}
