/*
 * Builds and registers a synfuel fuel-station module modelled on the base diesel fuel station. A
 * straight rail curve is first turned into a track trajectory. If that fails, the error is logged
 * and no station is added. Otherwise the station is built from a fixed layout, the diesel
 * station's costs and that trajectory. Synfuel is then attached to the proto, and its icon is
 * overridden through private-property setters.
 */
using Mafi;
using static Mafi.Base.Costs.Buildings;
using Mafi.Base.Prototypes.Trains;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;
using Mafi.Curves;
using COIExtended.Core.Prototypes;
using BaseIds = Mafi.Base.Ids;

namespace COIExtended.Core.Prototypes.Trains;

internal class ExtraTrainStationsData : IModData
{
    public void RegisterData(ProtoRegistrator registrator) 
    {
        registerFuelStations(registrator);
    }

    //reskins ze base game diesel fuel station for synfuel
    private static void registerFuelStations(ProtoRegistrator registrator)
    {
        ProtosDb db = registrator.PrototypesDb;

        // All four control points lie on the x axis from 0 to 5, giving a straight five-unit curve
        // that matches the five columns of the layout below.
        CubicBezierCurve2f railFrontLineStraight = new CubicBezierCurve2f(
            ImmutableArray.Create<Vector2f>(
                new Vector2f(0, 0),
                new Vector2f(2, 0),
                new Vector2f(3, 0),
                new Vector2f(5, 0)));

        // Wraps the registrator's parser in an Option so that the trajectory builder can use it to
        // produce a layout.
        Option<Mafi.Core.Entities.Static.Layout.IEntityLayoutParser> layoutParserOption = 
            registrator.LayoutParser.SomeOption<Mafi.Core.Entities.Static.Layout.IEntityLayoutParser>();

        // Shifts the trajectory start by -2 on the second axis relative to the entity origin.
        RelTile2f startPositionOffset = new RelTile2f(0, -2);

        // On success, the out parameters hold the trajectory and its layout. Only the trajectory
        // is passed to the station proto.
        if (!TrainTrackTrajectoryData.TryCreateFromCurve(
            0,
            railFrontLineStraight,
            false,
            layoutParserOption,
            out TrainTrackTrajectoryData railFrontTrajectoryStraight,
            out Mafi.Core.Entities.Static.Layout.EntityLayout railFrontStraightLayout,
            out string error,
            default,
            default,
            0,
            0,
            null,
            null,
            startPositionOffset))
        {
            // Failure only logs, so registration carries on without a TrainStationFuelSynfuel
            // proto in the database.
            Log.Error("Failed to create railroad segment: " + error);
        }
        else
        {
            Mafi.Core.Entities.Static.StaticEntityProto.ID id = 
                Ids.TrainTracks.TrainStationFuelSynfuel;
            
            Proto.Str strings = Proto.CreateStr(Ids.TrainTracks.TrainStationFuelSynfuel, name: "Synfuel fuel module", description: "Fuel module for refueling locomotives with synthetic fuel.");
            
            Mafi.Core.Entities.Static.Layout.EntityLayout layout = 
                registrator.LayoutParser.ParseLayoutOrThrow(
                    "         vA@   ",
                    "[5][5][5][5][5]",
                    "[5][5][5][5][5]",
                    "[5][5][5][5][5]",
                    "[5][5][5][5][5]",
                    "[5][5][5][5][5]",
                    "[4][4][4][4][4]",
                    "[4][4][4][4][4]");
            
            // Costs are copied from the base diesel fuel station.
            EntityCosts costs = TrainStationFuelDiesel.MapToEntityCosts(registrator); 

            // ValueOrThrow throws if 150 of the synfuel product cannot be built, which stops
            // registration here.
            ProductQuantity fuelCapacity = 150.Of(Ids.Products.SynfuelLiquid,db).ValueOrThrow();
            // Refuel delay of 3 ticks and 50 kW of power, passed straight to the station proto.
            Duration refuelDelay = 3.Ticks();
            Electricity power = 50.Kw();
            ImmutableArray<AnimationParams> additionalAnimations =
                ImmutableArray.Create<AnimationParams>(new LoopAnimationParams(Percent.Hundred));
            Option<string> gfxSuffix = "sign";

            // db.Add returns the added proto, which is kept so that fuel and icon can be set on it
            // afterwards.
            TrainStationFuelProto synFuelStationProto = db.Add(new TrainStationFuelProto(
                id,
                strings,
                layout,
                costs,
                railFrontTrajectoryStraight,
                refuelDelay,
                power,
                additionalAnimations,
                new TrainStationFuelProto.Gfx(
                    TrainTracksData.TRACK_RAIL_ONLY_PREFABS,
                    gfxSuffix,
                    0.5f,
                    registrator.GetCategoriesProtos(
                        BaseIds.ToolbarCategories.Trains_Structures),
                    prefabForCost: "Assets/Base/Trains/Stations/StationFuel.prefab",
                    buildingIfUnfinishedOption: (string) null,
                    hideRails: false,
                    useSingleTracksRailsInsteadOfModels: true,
                    extraPrefabToInstantiate: (string) null,
                    animationsToHideWhenFinished: ImmutableArray.Create<string>("sign"))));
            // Fuel is attached only after the proto is in the database, with a capacity of 150
            // synfuel.
            synFuelStationProto.AddFuel(fuelCapacity);
            
            // Both icon setters write private properties by string name, as for the synfuel
            // locomotive. They must match the game's Gfx members.
            synFuelStationProto.Graphics.SetPrivateProperty<bool>("IconIsCustom", true);
            synFuelStationProto.Graphics.SetPrivateProperty<string>("IconPath", "Assets/Icons/TrainStationFuelSynfuel.png");
        }
    }
}
