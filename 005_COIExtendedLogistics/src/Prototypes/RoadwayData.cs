/*
 * Registers two road prototypes into the prototype database: a straight elevated segment and a
 * ramp that joins ground lanes to elevated ones. RegisterData first defines six custom layout
 * tokens and parses a tile layout for each piece from string rows. It then builds lane specs from
 * cubic Bezier curves made by CreateCurve and turns them into lane metadata and trajectories with
 * RoadEntityProto.TryCreateLanes. The ramp is built only inside the elevated segment's success
 * branch, so a lane failure there registers neither proto. Both pieces share one
 * EntityLayoutParams, the Vehicles toolbar category and the same arrow parameter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Roads;
using Mafi.Curves;
using COIExtended.Logistics.Prototypes.Roadways;

namespace COIExtended.Logistics.Prototypes {
   
    /// <summary>
    /// Mod data class whose RegisterData is called with the registrator that supplies the layout
    /// parser, toolbar categories and prototype database.
    /// </summary>
    [SuppressMessage("ReSharper", "PossibleInvalidCastExceptionInForeachLoop")]
    internal class RoadwayData : IModData {
        public void RegisterData(ProtoRegistrator registrator) {

            // Base height used by the three ramp tokens in place of the per-tile h, so their
            // height ranges are fixed whatever digit the layout gives them.
            const int roadHeight = 0;

            // Each token pairs a name the layout parser matches with a factory taking the layout
            // params p and an integer h. Here the first two spec arguments are h - 1 and h, so h =
            // 3 gives 2 and 3. This token and the next build identical specs and differ only in
            // name.
            CustomLayoutToken northBound = new("=0=", (EntityLayoutParams p, int h) => new LayoutTokenSpec(h - 1, h, LayoutTileConstraint.None, new int?(), new int?(), new int?(h - 1), new Fix32?(h - 1), null, null, false, false));
            CustomLayoutToken southBound = new("_0=", (EntityLayoutParams p, int h) => new LayoutTokenSpec(h - 1, h, LayoutTileConstraint.None, new int?(), new int?(), new int?(h - 1), new Fix32?(h - 1), null, null, false, false));
            // Same h - 1 to h range as the two tokens above, but it passes 0 in the fourth
            // argument where they pass h - 1 in the sixth.
            CustomLayoutToken center = new("[0]", (EntityLayoutParams p, int h) => new LayoutTokenSpec(h - 1, h, LayoutTileConstraint.None, new int?(0), new int?(), new int?(), new Fix32?(h - 1), null, null, false, false));
            // Ignores h: with roadHeight 0 the range is 0 to 1. It is the only token that sets a
            // surface, taking the hardened floor id from the params passed to the factory.
            CustomLayoutToken inner = new("<R1", (EntityLayoutParams p, int h) => new LayoutTokenSpec(0, roadHeight + 1, LayoutTileConstraint.None, new int?(), new int?(), new int?(), new Fix32?(), null, new Mafi.Core.Prototypes.Proto.ID?(p.HardenedFloorSurfaceId), true, false));
            // Also ignores h and spans 0 to roadHeight + 2, which is 2. Its sixth argument is
            // roadHeight + 1.
            CustomLayoutToken outer = new("<R2", (EntityLayoutParams p, int h) => new LayoutTokenSpec(0, roadHeight + 2, LayoutTileConstraint.None, null, new int?(), new int?(roadHeight + 1), null, null, null, true, false));
            // Range (0 + 2) - 1 to (0 + 2) + 1, which is 1 to 3 with roadHeight 0.
            CustomLayoutToken southPlate = new("=23", (EntityLayoutParams p, int h) => new LayoutTokenSpec((roadHeight + 2) - 1, (roadHeight + 2) + 1, LayoutTileConstraint.None, new int?(), new int?(), new int?(roadHeight + 1), null, null, null, false, false));


            // Only tokens listed here are available to the layouts parsed below with
            // entityLayoutParams.
            CustomLayoutToken[] customTokens = new CustomLayoutToken[]
                {
                    northBound,
                    southBound,
                    center,
                    inner,
                    outer,
                    southPlate
                };

            // One parameter object shared by both layouts, so both pieces resolve the same custom
            // tokens.
            EntityLayoutParams entityLayoutParams = new EntityLayoutParams(null, customTokens, false, IdsCore.TerrainTileSurfaces.DefaultConcrete);

            // Thirteen rows, each holding ten three-character tokens, giving a 10 by 13 tile
            // footprint. Its x extent matches the 0 to 10 span of the lane curves below.
            string[] elevatedDump = new string[]{
                "=3==3==3==3==3==3==3==3==3==3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "=4==4==4==4==4==4==4==4==4==4=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "_3=_3=_3=_3=_3=_3=_3=_3=_3=_3=",
                "=3==3==3==3==3==3==3==3==3==3="};

            EntityLayout elevatedLayout = registrator.LayoutParser.ParseLayoutOrThrow(entityLayoutParams, elevatedDump);

            RoadLaneType elevatedLaneType = RoadLaneType.ElevatedRoad;

            // Two lanes whose first curves run opposite ways, along y = -3 from x 0 to 10 and back
            // along y = 3. The control points sit at thirds (3.33, 6.67), so each curve is a
            // straight line traversed evenly. Both ends use the elevated lane type.
            ImmutableArray<RoadLaneSpec> elevatedLaneSpec = ImmutableArray.Create(
                new RoadLaneSpec(
                    CreateCurve(
                        new ValueTuple<double, double>(0.0, -3.0),
                        new ValueTuple<double, double>(3.33, -3.0),
                        new ValueTuple<double, double>(6.67, -3.0),
                        new ValueTuple<double, double>(10.0, -3.0)),
                    CreateCurve(
                        new ValueTuple<double, double>(0.0, 3.0),
                        new ValueTuple<double, double>(3.33, 3.0),
                        new ValueTuple<double, double>(6.67, 3.0),
                        new ValueTuple<double, double>(10.0, 3.0)), elevatedLaneType, elevatedLaneType, false),
                new RoadLaneSpec(
                    CreateCurve(
                        new ValueTuple<double, double>(10.0, 3.0),
                        new ValueTuple<double, double>(6.67, 3.0),
                        new ValueTuple<double, double>(3.33, 3.0),
                        new ValueTuple<double, double>(0.0, 3.0)),
                    CreateCurve(
                        new ValueTuple<double, double>(0.0, 3.0),
                        new ValueTuple<double, double>(3.33, 3.0),
                        new ValueTuple<double, double>(6.67, 3.0),
                        new ValueTuple<double, double>(10.0, 3.0)), elevatedLaneType, elevatedLaneType, false)
            );

            // Filled by TryCreateLanes and used only when it returns true.
            ImmutableArray<RoadLaneMetadata> elevatedLanes;
            ImmutableArray<RoadLaneTrajectory> elevatedTrajectories;
            string lanesError;

            // On failure the error is logged and the whole else branch is skipped, so neither the
            // segment nor the ramp is registered.
            if (!RoadEntityProto.TryCreateLanes(elevatedLaneSpec, out elevatedLanes, out elevatedTrajectories, out lanesError, 20)) {
                Log.Error("Failed to create roadway lanes: " + lanesError);
            } else {

                // The id given to the strings is the same id passed to the proto below.
                Proto.Str elevatedStrings = Proto.CreateStr(Ids.Roads.RoadSegmentTest, "Test Elevated Roadway", "A straight elevated Roadway segment for large vehicles.", null);

                // Places the segment under the Vehicles toolbar category.
                ImmutableArray<ToolbarEntryData>? elevatedCategories = ImmutableArray.Create<ToolbarEntryData>(registrator.GetCategory(Mafi.Base.Ids.ToolbarCategories.Vehicles));

                // Graphics for the segment: the prefab path and categories are set, and every
                // other argument takes an empty or default value.
                LayoutEntityProto.Gfx elevatedGfx = new LayoutEntityProto.Gfx(
                    "Assets/COIExtended/Roads/ElevatedRoadway.prefab",
                    default(Mafi.RelTile3f),
                    default(Option<string>),
                    default(ColorRgba),
                    false,
                    null,
                    elevatedCategories,
                    false,
                    false,
                    (string)null,
                    (IReadOnlyDictionary<string, string>)null,
                    new ImmutableArray<string>(),
                    int.MaxValue,
                    false,
                    new AngleDegrees1f?());

                // The proto takes both the raw lane specs and the lane metadata and trajectories
                // derived from them, so the three must come from the same TryCreateLanes call.
                ElevatedRoadwayProto elevatedRoadway = new ElevatedRoadwayProto(
                    Ids.Roads.RoadSegmentTest,
                    elevatedStrings,
                    elevatedLayout,
                    EntityCosts.None,
                    0.5.Tiles(),
                    elevatedLaneSpec,
                    elevatedLanes,
                    elevatedTrajectories,
                    elevatedGfx,
                    new Duration?(),
                    new Upoints?(),
                    false,
                    false,
                    false,
                    true);
                // The parameter is attached before the proto is added to the database.
                elevatedRoadway.AddParam(new DrawArrowWileBuildingProtoParam(2f, 0f));
                registrator.PrototypesDb.Add(elevatedRoadway);
                Log.Info("Constructing test added elevated");

                // Thirteen rows of eight three-character tokens, an 8 by 13 footprint matching the
                // 0 to 8 x range of the ramp curves.
                string[] rampDump = new string[]{
                    "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=",
                    "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=",
                    "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=",
                    "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=", "_1=<R1<R1<R1<R2<R2<R2_3=",
                    "_1=<R1<R1<R1<R2<R2<R2_3="};

                EntityLayout rampLayout = registrator.LayoutParser.ParseLayoutOrThrow(entityLayoutParams, rampDump);
                Log.Info("Constructing test created specs");

                RoadLaneType groundLaneType = RoadLaneType.GroundRoad;

                // The same two-lane shape as the segment, shortened to x 0 to 8 with control
                // points at thirds (2.67, 5.33). The lane on y = -3 starts as a ground lane and
                // ends elevated, and the returning lane on y = 3 goes from elevated to ground.
                ImmutableArray<RoadLaneSpec> rampLaneSpec = ImmutableArray.Create(
                    new RoadLaneSpec(
                        CreateCurve(
                            new ValueTuple<double, double>(0.0, -3.0),
                            new ValueTuple<double, double>(2.67, -3.0),
                            new ValueTuple<double, double>(5.33, -3.0),
                            new ValueTuple<double, double>(8.0, -3.0)),
                        CreateCurve(
                            new ValueTuple<double, double>(0.0, 2.0),
                            new ValueTuple<double, double>(2.67, 2.0),
                            new ValueTuple<double, double>(5.33, 2.0),
                            new ValueTuple<double, double>(8.0, 2.0)), groundLaneType, RoadLaneType.ElevatedRoad, false),
                    new RoadLaneSpec(
                        CreateCurve(
                            new ValueTuple<double, double>(8.0, 3.0),
                            new ValueTuple<double, double>(5.33, 3.0),
                            new ValueTuple<double, double>(2.67, 3.0),
                            new ValueTuple<double, double>(0.0, 3.0)),
                        CreateCurve(
                            new ValueTuple<double, double>(0.0, 2.0),
                            new ValueTuple<double, double>(2.67, 2.0),
                            new ValueTuple<double, double>(5.33, 2.0),
                            new ValueTuple<double, double>(8.0, 2.0)), RoadLaneType.ElevatedRoad, groundLaneType, false)
                );
                Log.Info("Constructing test created lanes");

                ImmutableArray<RoadLaneMetadata> rampLanes;
                ImmutableArray<RoadLaneTrajectory> rampTrajectories;

                // Reuses lanesError from the segment attempt. A failure here is logged at Info
                // level and skips only the ramp, because the segment is already in the database.
                if (!RoadEntityProto.TryCreateLanes(rampLaneSpec, out rampLanes, out rampTrajectories, out lanesError, 20)) {
                    Log.Info("Failed to create ramp lanes: " + lanesError);
                } else {
                    Log.Info("Constructing test created lanes");

                    // These are the lane ends that meet the terrain, at relative tiles (0, -3) and
                    // (0, 3), indexed 0 and 1 to match the lane order in rampLaneSpec.
                    var terrainConnections = ImmutableArray.Create<LaneTerrainConnectionSpec>(
                        new LaneTerrainConnectionSpec(new Mafi.RelTile2i(0, -3), 0, true),
                        new LaneTerrainConnectionSpec(new Mafi.RelTile2i(0, 3), 1, false)
                    );
                    Log.Info("Constructing test roadway ramp");

                    // Uses a separate id from the segment, so the two protos are distinct entries
                    // in the database.
                    Proto.Str rampStrings = Proto.CreateStr(Ids.Roads.RoadRampTest, "Test Roadway Ramp", "A ramp connecting ground to elevated Roadway.", null);
                    Log.Info("Constructing test roadway ramp graphics");

                    // The ramp uses its own Gfx type, which adds a sound prefab and a 45 degree
                    // yaw for its generated icon.
                    RoadwayEntranceProto.Gfx rampGfx = new RoadwayEntranceProto.Gfx(
                       prefabPath: "Assets/COIExtended/Roads/RoadwayRamp.prefab",
                       soundPrefabPath: "Assets/COIExtended/Sounds/RoadwayRamp.prefab",
                       categories: ImmutableArray.Create<ToolbarEntryData>(registrator.GetCategory(Mafi.Base.Ids.ToolbarCategories.Vehicles)),
                       yawForGeneratedIcon: 45.Degrees()
                   );
                    Log.Info("Constructing test roadway ramp proto");

                    // Built like the segment but with the terrain connections added. It receives
                    // only the graphics argument, so no optional flags are passed.
                    RoadwayEntranceProto roadwayRamp = new RoadwayEntranceProto(
                        Ids.Roads.RoadRampTest,
                        rampStrings,
                        layout: rampLayout,
                        EntityCosts.None,
                        0.5.Tiles(),
                        rampLaneSpec,
                        rampLanes,
                        rampTrajectories,
                        terrainConnections,
                        graphics: rampGfx);
                    // The ramp gets the same building arrow parameter as the segment before it is
                    // registered.
                    roadwayRamp.AddParam(new DrawArrowWileBuildingProtoParam(2f, 0f));
                    Log.Info("Constructing test roadway ramp added parameter");
                    registrator.PrototypesDb.Add(roadwayRamp);
                    Log.Info("Constructing test roadway ramp added to db");
                }
            }
        }
        /// <summary>
        /// Converts four double pairs to Fix32 vectors with ToFix32 and builds a cubic Bezier from
        /// them in the order start, first control, second control, end. Reversing the argument
        /// order reverses the curve's direction.
        /// </summary>
        public static CubicBezierCurve2f CreateCurve(ValueTuple<double, double> start, ValueTuple<double, double> c1, ValueTuple<double, double> c2, ValueTuple<double, double> end)
        {
            return new CubicBezierCurve2f(ImmutableArray.Create<Vector2f>(
                new Vector2f(start.Item1.ToFix32(), start.Item2.ToFix32()),
                new Vector2f(c1.Item1.ToFix32(), c1.Item2.ToFix32()),
                new Vector2f(c2.Item1.ToFix32(), c2.Item2.ToFix32()),
                new Vector2f(end.Item1.ToFix32(), end.Item2.ToFix32())
                ));
        }
    }
}
