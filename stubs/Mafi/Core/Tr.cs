// Stand-in for the game's translated strings (not the game's code): the entries the mods use, in English.
using Mafi.Localization;

namespace Mafi.Core
{
    public static class Tr
    {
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
        public static readonly LocStr1 NumberOfYears = new LocStr1("NumberOfYears", "{0} years");
        public static readonly LocStr AssignedForLogistics__ExportTooltipGeneral = new LocStr("AssignedForLogistics__ExportTooltipGeneral", "Buildings this one exports to.");
        public static readonly LocStr AssignedForLogistics__ImportTooltipGeneral = new LocStr("AssignedForLogistics__ImportTooltipGeneral", "Buildings this one imports from.");
        public static readonly LocStr AssignedTrucks__Title = new LocStr("AssignedTrucks__Title", "Assigned trucks");
        public static readonly LocStr AssignedTrucks__Building_Tooltip = new LocStr("AssignedTrucks__Building_Tooltip", "Trucks that serve this building.");
        public static readonly LocStr AssignedTrucksEnforce__Title = new LocStr("AssignedTrucksEnforce__Title", "Only assigned trucks");
        public static readonly LocStr AssignedTrucksEnforce__Tooltip = new LocStr("AssignedTrucksEnforce__Tooltip", "Only the assigned trucks serve this building.");
    }
}
