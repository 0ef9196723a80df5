// Stand-in for the game's translated strings (not the game's code): the strings the mods show, in English.
namespace Mafi.Localization
{
    public static class Tr
    {
        public static readonly LocStr VehiclesReplacer__DepotAny = Loc.Str("VehiclesReplacer__DepotAny", "Any depot", "");
        public static readonly LocStr VehiclesReplacer__NewTaskTitle = Loc.Str("VehiclesReplacer__NewTaskTitle", "New replacement task", "");
        public static readonly LocStr VehiclesReplacer__StartAction = Loc.Str("VehiclesReplacer__StartAction", "Start", "");
        public static readonly LocStr VehiclesReplacer__ActiveTasks = Loc.Str("VehiclesReplacer__ActiveTasks", "Active tasks", "");
        public static readonly LocStr VehiclesReplacer__CompletedTasks = Loc.Str("VehiclesReplacer__CompletedTasks", "Completed tasks", "");
        public static readonly LocStr VehiclesReplacerFilter__All = Loc.Str("VehiclesReplacerFilter__All", "All", "");
        public static readonly LocStr VehiclesReplacerFilter__Unassigned = Loc.Str("VehiclesReplacerFilter__Unassigned", "Unassigned", "");
        public static readonly LocStr VehiclesReplacerTask__Limit = Loc.Str("VehiclesReplacerTask__Limit", "Limit", "");
        public static readonly LocStr VehiclesReplacerError__VehiclesAreSame = Loc.Str("VehiclesReplacerError__VehiclesAreSame", "The vehicles are the same", "");
        public static readonly LocStr VehiclesReplacerError__DepotNoSupport = Loc.Str("VehiclesReplacerError__DepotNoSupport", "The depot cannot make this upgrade", "");
        public static readonly LocStr VehiclesReplacerError__NoVehiclesSelected = Loc.Str("VehiclesReplacerError__NoVehiclesSelected", "Select both vehicles", "");
        public static readonly LocStr SelectVehicle_Title = Loc.Str("SelectVehicle_Title", "Select vehicle", "");
        public static readonly LocStr ManagedArea__EditAction = Loc.Str("ManagedArea__EditAction", "Edit area", "");
        public static readonly LocStr ManagedDesignation__EditAction = Loc.Str("ManagedDesignation__EditAction", "Edit designations", "");
        public static readonly LocStr FocusManagedAreaTooltip = Loc.Str("FocusManagedAreaTooltip", "Focus on the managed area", "");
        public static readonly LocStr Trees__HarvestingOptions = Loc.Str("Trees__HarvestingOptions", "Cut trees at", "");
        public static readonly LocStr Trees__HarvestingOptionsTooltip = Loc.Str("Trees__HarvestingOptionsTooltip", "Trees cut younger give less wood but grow back sooner", "");
        public static readonly LocStr Trees__NoCut = Loc.Str("Trees__NoCut", "Do not cut", "");
        public static readonly LocStr PerTree = Loc.Str("PerTree", "tree", "");
        public static readonly LocStr2 NumberOfYears = new LocStr2("NumberOfYears", "{0} years");
        public static readonly LocStr AssignedTreePlanters__Title = Loc.Str("AssignedTreePlanters__Title", "Assigned tree planters", "");
        public static readonly LocStr AssignedTreePlanters__ForestryTower_Title = Loc.Str("AssignedTreePlanters__ForestryTower_Title", "Tree planters of this forestry tower", "");
        public static readonly LocStr AssignedTreeHarvesters__Title = Loc.Str("AssignedTreeHarvesters__Title", "Assigned tree harvesters", "");
        public static readonly LocStr AssignedTreeHarvesters__ForestryTower_Title = Loc.Str("AssignedTreeHarvesters__ForestryTower_Title", "Tree harvesters of this forestry tower", "");
        public static readonly LocStr AssignedForLogistics__ExportTooltipForestryTower = Loc.Str("AssignedForLogistics__ExportTooltipForestryTower", "Buildings that take wood from this tower", "");
        public static readonly LocStr AssignedForLogistics__ImportTooltipForestryTower = Loc.Str("AssignedForLogistics__ImportTooltipForestryTower", "Buildings that bring saplings to this tower", "");
    }
}
