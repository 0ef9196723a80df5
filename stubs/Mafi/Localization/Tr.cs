// Stand-in for the game's translated strings (not the game's code): the strings the mods show, in English.
namespace Mafi.Localization
{
    public static class Tr
    {
        public static readonly LocStr EntityStatus__InvalidPlacement = new LocStr("EntityStatus__InvalidPlacement", "Invalid placement");
        public static readonly LocStr EntityStatus__NoRecipe = new LocStr("EntityStatus__NoRecipe", "No recipe");
        public static readonly LocStr EntityStatus__WaitingForProductsTooltip = new LocStr("EntityStatus__WaitingForProductsTooltip", "Waiting for");
        public static readonly LocStr BoostMachine__Enable = new LocStr("BoostMachine__Enable", "Boost");
        public static readonly LocStr BoostMachine__Disable = new LocStr("BoostMachine__Disable", "Stop boost");
        public static readonly LocStr BoostMachine__Tooltip = new LocStr("BoostMachine__Tooltip", "Speeds the machine up for Unity.");
        public static readonly LocStr RemoveProductsInBuffers__Title = new LocStr("RemoveProductsInBuffers__Title", "Clear unused buffers");
        public static readonly LocStr RemoveProductsInBuffers__Tooltip = new LocStr("RemoveProductsInBuffers__Tooltip", "Removes the products that no assigned recipe uses.");
        public static readonly LocStr NoRecipesAssigned = new LocStr("NoRecipesAssigned", "No recipes assigned");
        public static readonly LocStr Recipes = new LocStr("Recipes", "Recipes");
        public static readonly LocStr Recipes__SetAction = new LocStr("Recipes__SetAction", "Set recipes");
        public static readonly LocStr Recipes__Tooltip = new LocStr("Recipes__Tooltip", "The recipes the machine runs, in order of priority.");
        public static readonly LocStr NotifyOnLowReserve = new LocStr("NotifyOnLowReserve", "Notify on low reserve");
        public static readonly LocStr ReserveStatus = new LocStr("ReserveStatus", "Reserve");
        public static readonly LocStr Statistics = new LocStr("Statistics", "Statistics");
        public static readonly LocStr GlobalMaintenanceDemand__Title = new LocStr("GlobalMaintenanceDemand__Title", "Global maintenance demand");
        public static readonly LocStr GlobalMaintenanceStatus__Tooltip = new LocStr("GlobalMaintenanceStatus__Tooltip", "Maintenance stored and needed across the settlement.");
        public static readonly LocStr1 EntityStatus__WorkingPartially = new LocStr1("EntityStatus__WorkingPartially", "Working at {0}");
        public static readonly LocStr StoredProduct__Title = new LocStr("StoredProduct__Title", "Stored product");
        public static readonly LocStr StoredProduct__Tooltip = new LocStr("StoredProduct__Tooltip", "The product this storage holds.");
        public static readonly LocStr StoredProduct__NothingStored = new LocStr("StoredProduct__NothingStored", "Nothing stored");
        public static readonly LocStr StoredProduct__Clear_Tooltip = new LocStr("StoredProduct__Clear_Tooltip", "Empty the storage, then clear its product.");
        public static readonly LocStr StoredProduct__ClearActive_Tooltip = new LocStr("StoredProduct__ClearActive_Tooltip", "The storage is being emptied.");
        public static readonly LocStr StoredProduct__OutputToBeltSliderLabel = new LocStr("StoredProduct__OutputToBeltSliderLabel", "Output to belts");
        public static readonly LocStr StoredProduct__ImportSliderLabel = new LocStr("StoredProduct__ImportSliderLabel", "Import");
        public static readonly LocStr StoredProduct__ExportSliderLabel = new LocStr("StoredProduct__ExportSliderLabel", "Export");
        public static readonly LocStr QuickRemove__Action = new LocStr("QuickRemove__Action", "Quick remove");
        public static readonly LocStr ImportPriority__StorageTooltip = new LocStr("ImportPriority__StorageTooltip", "Import priority");
        public static readonly LocStr ExportPriority__StorageTooltip = new LocStr("ExportPriority__StorageTooltip", "Export priority");
        public static readonly LocStr OutputThisProductOnly = new LocStr("OutputThisProductOnly", "Output this product only");
        public static readonly LocStr OutputThisProductOnly__Tooltip = new LocStr("OutputThisProductOnly__Tooltip", "Only retired waste goes out of the output port.");
        public static readonly LocStr OutputsTitle = new LocStr("OutputsTitle", "Outputs");
        public static readonly LocStr RetiredWaste__Tooltip = new LocStr("RetiredWaste__Tooltip", "Waste that has retired.");
        public static readonly LocStr1 RetiredWaste__NextDisposal = new LocStr1("RetiredWaste__NextDisposal", "Next disposal in {0}");
        public static readonly LocStr AssignedForLogistics__ExportTooltipGeneral = new LocStr("AssignedForLogistics__ExportTooltipGeneral", "Buildings this one exports to.");
        public static readonly LocStr AssignedForLogistics__ImportTooltipGeneral = new LocStr("AssignedForLogistics__ImportTooltipGeneral", "Buildings this one imports from.");
        public static readonly LocStr AssignedTrucks__Title = new LocStr("AssignedTrucks__Title", "Assigned trucks");
        public static readonly LocStr AssignedTrucks__Building_Tooltip = new LocStr("AssignedTrucks__Building_Tooltip", "Trucks that serve this building.");
        public static readonly LocStr AssignedTrucksEnforce__Title = new LocStr("AssignedTrucksEnforce__Title", "Only assigned trucks");
        public static readonly LocStr AssignedTrucksEnforce__Tooltip = new LocStr("AssignedTrucksEnforce__Tooltip", "Only the assigned trucks serve this building.");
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
        public static readonly LocStr1 NumberOfYears = new LocStr1("NumberOfYears", "{0} years");
        public static readonly LocStr AssignedTreePlanters__Title = Loc.Str("AssignedTreePlanters__Title", "Assigned tree planters", "");
        public static readonly LocStr AssignedTreePlanters__ForestryTower_Title = Loc.Str("AssignedTreePlanters__ForestryTower_Title", "Tree planters of this forestry tower", "");
        public static readonly LocStr AssignedTreeHarvesters__Title = Loc.Str("AssignedTreeHarvesters__Title", "Assigned tree harvesters", "");
        public static readonly LocStr AssignedTreeHarvesters__ForestryTower_Title = Loc.Str("AssignedTreeHarvesters__ForestryTower_Title", "Tree harvesters of this forestry tower", "");
        public static readonly LocStr AssignedForLogistics__ExportTooltipForestryTower = Loc.Str("AssignedForLogistics__ExportTooltipForestryTower", "Buildings that take wood from this tower", "");
        public static readonly LocStr AssignedForLogistics__ImportTooltipForestryTower = Loc.Str("AssignedForLogistics__ImportTooltipForestryTower", "Buildings that bring saplings to this tower", "");
        public static readonly LocStr AdditionError__OutsideOfMap = new LocStr("AdditionError__OutsideOfMap", "Outside of the map.");
        public static readonly LocStr AdditionError__OceanNotAllowed = new LocStr("AdditionError__OceanNotAllowed", "Cannot be built on the ocean.");
        public static readonly LocStr1 TrAdditionError__Blocked = new LocStr1("TrAdditionError__Blocked", "Blocked by {0}.");
        public static readonly LocStr TrAdditionError__TypesNoMatch = new LocStr("TrAdditionError__TypesNoMatch", "The transport carries another kind of product.");
        public static readonly LocStr TransportedProducts = new LocStr("TransportedProducts", "Transported products");
    }
}
