/*
 * Replaces two vanilla research nodes with rebuilt versions. RegisterData first deletes the
 * Retaining walls and VehicleCapIncrease2 nodes, along with the references other nodes keep to
 * them. It then registers new nodes under the same ids through the research node builder, with new
 * unlock lists, grid positions and parents. The retaining walls node also unlocks this mod's extra
 * wall and ramp pieces. The vehicle node raises the vehicle limit by 30 and unlocks the barrier
 * pieces, including this mod's colour variants.
 */
using Mafi;
using Mafi.Base;
using Mafi.Base.Prototypes.Research;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Localization;
using static COIExtended.Core.Ids;

namespace COIExtended.Core.Research;

/// <summary>
/// Holds no state; RegisterData does all the work in a single pass over the registrator's prototype
/// database.
/// </summary>
class WallsAndBarriersResearchData : IModData
{
    /// <summary>
    /// Inherited from IModData. 
    /// Allows this class to import vanilla data and replace/add to it.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator)
    {
        // First remove the retaining walls and vehicles extra
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.VehicleCapIncrease2);
        // Removal has to come before the builders below, because they register nodes under these
        // same two ids.
        registrator.PrototypesDb.RemoveResearchNodeAndParentReferencesOrThrow(Mafi.Base.Ids.Research.RetainingWalls);

        // Unlocks five base-game wall pieces and six of this mod's pieces (a length-2 straight and
        // five ramps). The node sits at grid cell (28, 7) under ConcreteAdvanced. Get(...).Value
        // reads that parent from the database, so ConcreteAdvanced must already be registered when
        // this runs.
        registrator.ResearchNodeProtoBuilder
            .Start("Retaining walls", Mafi.Base.Ids.Research.RetainingWalls, ResearchCosts.RetainingWalls, "title of a research node in the research tree")
            .UseDescriptionFrom(Mafi.Base.Ids.Buildings.RetainingWallStraight1)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.RetainingWallStraight1)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.RetainingWallStraight4)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.RetainingWallCorner)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.RetainingWallTee)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.RetainingWallCross)
            .AddLayoutEntityToUnlock(RetainingWalls.RetainingWallStraight2)
            .AddLayoutEntityToUnlock(RetainingWalls.RetainingWallRamp2)
            .AddLayoutEntityToUnlock(RetainingWalls.RetainingWallRamp4)
            .AddLayoutEntityToUnlock(RetainingWalls.RetainingWallRamp4Up)
            .AddLayoutEntityToUnlock(RetainingWalls.RetainingWallRamp2Shallow)
            .AddLayoutEntityToUnlock(RetainingWalls.RetainingWallRamp2ShallowOffset)
            .SetGridPosition(new Vector2i(28, 7))
            .AddParents(registrator.PrototypesDb.Get<ResearchNodeProto>(Mafi.Base.Ids.Research.ConcreteAdvanced).Value)
            .BuildAndAdd();

        // Finally override the base game research definition
        int vehicleCapIncrease = 30;
        // Uses the VehicleCapIncrease description key with one placeholder; "{0}=25" is only the
        // translator note, and the value actually formatted in below is vehicleCapIncrease (30).
        Mafi.Localization.LocStr1 descriptionTemplate = Mafi.Localization.Loc.Str1($"{Mafi.Base.Ids.Research.VehicleCapIncrease.ToString()}__desc", "Increases vehicle limit by {0}.", "{0}=25");
        // Reuses the VehicleCapIncrease name key, so the rebuilt node shows that translated title
        // with " I" appended.
        Mafi.Localization.LocStr localizedName = Mafi.Localization.Loc.Str($"{Mafi.Base.Ids.Research.VehicleCapIncrease.ToString()}__name", "Vehicles management", "title of a research node providing bonuses for vehicles such as increased vehicles limit");
        // One value feeds both the description text and AddVehicleCapIncrease, so they cannot
        // drift apart.
        // The description is formatted once and stored as an already-localized string. Its key
        // carries the number, for example "<id>_formatted30".
        Mafi.Localization.LocStr formattedDescription = Mafi.Localization.LocalizationManager.CreateAlreadyLocalizedStr(Mafi.Base.Ids.Research.VehicleCapIncrease.ToString() + "_formatted" + vehicleCapIncrease.ToString(), descriptionTemplate.Format(vehicleCapIncrease.ToString()).Value);
        // Passed to AddVehicleCapIncrease together with the amount, as the icon for the limit
        // bonus.
        string iconPath = "Assets/Base/Icons/VehicleLimitIncrease.svg";

        // The title is interpolated and wrapped with AsLoc, so it is used as given rather than
        // looked up by key. The node adds 30 to the vehicle limit and unlocks five base barrier
        // pieces plus three five-piece sets (Fresh, Red, Washed), 20 in all. It sits at grid cell
        // (44, 23) under ResearchLab2.
        registrator.ResearchNodeProtoBuilder
            .Start($"{localizedName} I".AsLoc(), Mafi.Base.Ids.Research.VehicleCapIncrease2, ResearchCosts.VehicleCapIncrease2)
            .Description(formattedDescription)
            .AddVehicleCapIncrease(vehicleCapIncrease, iconPath)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.BarrierStraight1)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.BarrierCorner)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.BarrierCross)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.BarrierEnding)
            .AddLayoutEntityToUnlock(Mafi.Base.Ids.Buildings.BarrierTee)
            .AddLayoutEntityToUnlock(Barriers.BarrierCrossFresh)
            .AddLayoutEntityToUnlock(Barriers.BarrierCornerFresh)
            .AddLayoutEntityToUnlock(Barriers.BarrierEndingFresh)
            .AddLayoutEntityToUnlock(Barriers.BarrierStraight1Fresh)
            .AddLayoutEntityToUnlock(Barriers.BarrierTeeFresh)
            .AddLayoutEntityToUnlock(Barriers.BarrierCrossRed)
            .AddLayoutEntityToUnlock(Barriers.BarrierCornerRed)
            .AddLayoutEntityToUnlock(Barriers.BarrierEndingRed)
            .AddLayoutEntityToUnlock(Barriers.BarrierStraight1Red)
            .AddLayoutEntityToUnlock(Barriers.BarrierTeeRed)
            .AddLayoutEntityToUnlock(Barriers.BarrierCrossWashed)
            .AddLayoutEntityToUnlock(Barriers.BarrierCornerWashed)
            .AddLayoutEntityToUnlock(Barriers.BarrierEndingWashed)
            .AddLayoutEntityToUnlock(Barriers.BarrierStraight1Washed)
            .AddLayoutEntityToUnlock(Barriers.BarrierTeeWashed)
            .SetGridPosition(new Vector2i(44, 23))
            .AddParents(registrator.PrototypesDb.Get<ResearchNodeProto>(Mafi.Base.Ids.Research.ResearchLab2).Value)
            .BuildAndAdd();
    }
}
