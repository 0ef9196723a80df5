/*
 * Registers three sets of barrier prototypes in the game's prototype database, one set per finish:
 * HD (ids ending in Fresh), Washed and Red. RegisterData runs one builder per set. Each builder
 * adds five pieces: straight, corner, cross, tee and ending. The five share one layout, one cost,
 * one toolbar category and one localized description, and the builder then links them into a tier
 * chain. The builders keep no fields and share only the registrator passed in.
 */
using Mafi;
using Mafi.Base.Prototypes.Buildings;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Gfx;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Holds no state; all its work happens in RegisterData, through the registrator it is handed.
    /// </summary>
    internal class ExtraBarriersData : IModData
    {
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Each of these calls adds five prototypes, so the three together add fifteen
            // barriers.
            addFreshBarriers(registrator);
            addWashedBarriers(registrator);
            addRedBarriers(registrator);
        }

        /// <summary>
        /// Adds the HD set. Every piece parses the same "[1]" layout and maps the same Barrier1
        /// cost, so the pieces differ only in id, display name, prefab and icon. ParseLayoutOrThrow
        /// throws rather than returning a bad layout, which would abort the whole registration.
        /// </summary>
        private static void addFreshBarriers(ProtoRegistrator registrator)
        {
            // db.Add hands back the added prototype; the code keeps each one so it can set icon
            // sizes and tier links after all five are stored.
            var db = registrator.PrototypesDb;
            // Looked up once and passed to all five pieces, so the whole set shows under the
            // Vehicles toolbar category.
            var vehiclesCategory =
                    registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Vehicles);
            // One description serves all five pieces. Its key is built from the straight piece's
            // id plus "__desc", so the corner, cross, tee and ending pieces use the straight
            // piece's key rather than their own.
            var description = Loc.Str(
                Ids.Barriers.BarrierStraight1Fresh.ToString() + "__desc",
                "Barrier that blocks vehicle access.",
                "description of barrier wall");

            //Straight
            var layoutStraight = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            // All fifteen barriers across the three sets map this same Barrier1 entry, so editing
            // it changes the price of every one of them.
            var costsStraight = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The icon path is built from the id's Value plus ".png", but the prefab path is
            // written out in full. Renaming an id therefore changes which icon file is looked up
            // but not which prefab is loaded.
            var protoStraight = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierStraight1Fresh,
                strings: Proto.CreateStr(Ids.Barriers.BarrierStraight1Fresh,
                    "Barrier HD (straight)",
                    description),
                layout: layoutStraight,
                costs: costsStraight,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierStraightHD.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                         Ids.Barriers.BarrierStraight1Fresh.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Corner
            var layoutCorner = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            // Costs are mapped again for each piece instead of reusing costsStraight; each result
            // comes from the same Barrier1 entry.
            var costsCorner = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The corner uses the same one-tile layout as the straight piece, so its shape on
            // screen comes only from the corner prefab.
            var protoCorner = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierCornerFresh,
                strings: Proto.CreateStr(Ids.Barriers.BarrierCornerFresh,
                    "Barrier HD (corner)",
                    description),
                layout: layoutCorner,
                costs: costsCorner,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierCornerHD.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                        Ids.Barriers.BarrierCornerFresh.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Cross
            var layoutCross = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsCross = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The cross is added before the tee, and the tier links below follow that order:
            // corner leads to cross, and cross leads to tee.
            var protoCross = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierCrossFresh,
                strings: Proto.CreateStr(Ids.Barriers.BarrierCrossFresh,
                    "Barrier HD (cross)",
                    description),
                layout: layoutCross,
                costs: costsCross,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierCrossHD.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                        Ids.Barriers.BarrierCrossFresh.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Tee
            var layoutTee = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsTee = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The tee is the second-to-last piece in the chain and links on to the ending.
            var protoTee = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierTeeFresh,
                strings: Proto.CreateStr(Ids.Barriers.BarrierTeeFresh,
                    "Barrier HD (tee)",
                    description),
                layout: layoutTee,
                costs: costsTee,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierTeeHD.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                        Ids.Barriers.BarrierTeeFresh.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Ending
            var layoutEnding = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsEnding = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The prefab file here is named with "End", while the id and the icon path use
            // "Ending", so the two assets follow different names.
            var protoEnding = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierEndingFresh,
                strings: Proto.CreateStr(Ids.Barriers.BarrierEndingFresh,
                    "Barrier HD (ending)",
                    description),
                layout: layoutEnding,
                costs: costsEnding,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierEndHD.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                        Ids.Barriers.BarrierEndingFresh.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));

            // Set correct icon size.
            protoStraight.AddParam(ToolbarIconSizeParam.TINY);
            // AddParam is called on the prototypes returned by db.Add, so it runs after they are
            // already in the database. The tiny size is set on the straight, corner, tee and cross
            // pieces.
            protoCorner.AddParam(ToolbarIconSizeParam.TINY);
            protoTee.AddParam(ToolbarIconSizeParam.TINY);
            protoCross.AddParam(ToolbarIconSizeParam.TINY);

            // Set upgrades.
            protoStraight.SetNextTierIndirect(protoCorner);
            // The tier chain runs straight, corner, cross, tee, ending, and the ending gets no
            // next tier, so it closes the chain. These calls must come after all five db.Add calls
            // because each one links two prototypes that must already exist.
            protoCorner.SetNextTierIndirect(protoCross);
            protoCross.SetNextTierIndirect(protoTee);
            protoTee.SetNextTierIndirect(protoEnding);
        }

        /// <summary>
        /// Adds the Washed set using the same steps as the HD builder, with the Washed ids, display
        /// names and prefabs.
        /// </summary>
        private static void addWashedBarriers(ProtoRegistrator registrator)
        {
            var db = registrator.PrototypesDb;
            var vehiclesCategory =
                registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Vehicles);
            // The key comes from the washed straight id, so this set has its own localization
            // entry even though its English text matches the other sets.
            var description = Loc.Str(
                Ids.Barriers.BarrierStraight1Washed.ToString() + "__desc",
                "Barrier that blocks vehicle access.",
                "description of barrier wall");

            //Straight
            var layoutStraight = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            // The same Barrier1 cost as the HD set, so a washed barrier costs exactly what an HD
            // one does.
            var costsStraight = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            var protoStraight = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierStraight1Washed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierStraight1Washed,
                    "Barrier Washed (straight)",
                    description),
                layout: layoutStraight,
                costs: costsStraight,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierStraightWashed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierStraight1Washed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Corner
            var layoutCorner = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsCorner = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // Only the id, the display name and the prefab file separate this corner from the HD
            // corner.
            var protoCorner = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierCornerWashed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierCornerWashed,
                    "Barrier Washed (corner)",
                    description),
                layout: layoutCorner,
                costs: costsCorner,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierCornerWashed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierCornerWashed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Cross
            var layoutCross = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsCross = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The cross again comes before the tee, matching the tier links at the end of this
            // method.
            var protoCross = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierCrossWashed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierCrossWashed,
                    "Barrier Washed (cross)",
                    description),
                layout: layoutCross,
                costs: costsCross,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierCrossWashed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierCrossWashed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Tee
            var layoutTee = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsTee = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            var protoTee = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierTeeWashed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierTeeWashed,
                    "Barrier Washed (tee)",
                    description),
                layout: layoutTee,
                costs: costsTee,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierTeeWashed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierTeeWashed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Ending
            var layoutEnding = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsEnding = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // As in the HD set, the ending prefab uses "End" in its file name while its id says
            // "Ending".
            var protoEnding = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierEndingWashed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierEndingWashed,
                    "Barrier Washed (ending)",
                    description),
                layout: layoutEnding,
                costs: costsEnding,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierEndWashed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierEndingWashed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));

            // Set correct icon size.
            protoStraight.AddParam(ToolbarIconSizeParam.TINY);
            // The tiny size is set on the same four pieces as in the HD set.
            protoCorner.AddParam(ToolbarIconSizeParam.TINY);
            protoTee.AddParam(ToolbarIconSizeParam.TINY);
            protoCross.AddParam(ToolbarIconSizeParam.TINY);

            // Set upgrades.
            protoStraight.SetNextTierIndirect(protoCorner);
            // The chain order matches the HD set: straight, corner, cross, tee, ending. The links
            // stay within this set and never point to HD or Red pieces.
            protoCorner.SetNextTierIndirect(protoCross);
            protoCross.SetNextTierIndirect(protoTee);
            protoTee.SetNextTierIndirect(protoEnding);
        }

        /// <summary>
        /// Adds the Red set, the third builder that RegisterData calls. It repeats the HD steps
        /// with the Red ids, display names and prefabs.
        /// </summary>
        private static void addRedBarriers(ProtoRegistrator registrator)
        {
            var db = registrator.PrototypesDb;
            var vehiclesCategory =
                registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Vehicles);
            // Keyed on the red straight id, this is the set's own description entry, shared by all
            // five red pieces.
            var description = Loc.Str(
                Ids.Barriers.BarrierStraight1Red.ToString() + "__desc",
                "Barrier that blocks vehicle access.",
                "description of barrier wall");

            //Straight
            var layoutStraight = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            // Mapped from the same Barrier1 entry as the other two sets.
            var costsStraight = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            var protoStraight = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierStraight1Red,
                strings: Proto.CreateStr(Ids.Barriers.BarrierStraight1Red,
                    "Barrier Red (straight)",
                    description),
                layout: layoutStraight,
                costs: costsStraight,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierStraightRed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierStraight1Red.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Corner
            var layoutCorner = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsCorner = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // Each red piece reuses the "[1]" one-tile layout, so the corner shape again comes
            // only from its prefab.
            var protoCorner = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierCornerRed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierCornerRed,
                    "Barrier Red (corner)",
                    description),
                layout: layoutCorner,
                costs: costsCorner,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierCornerRed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierCornerRed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Cross
            var layoutCross = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsCross = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The icon path follows the id's Value, as in the other sets, so the icon file must be
            // named after the id.
            var protoCross = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierCrossRed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierCrossRed,
                    "Barrier Red (cross)",
                    description),
                layout: layoutCross,
                costs: costsCross,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierCrossRed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierCrossRed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Tee
            var layoutTee = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsTee = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            var protoTee = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierTeeRed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierTeeRed,
                    "Barrier Red (tee)",
                    description),
                layout: layoutTee,
                costs: costsTee,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierTeeRed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierTeeRed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));


            //Ending
            var layoutEnding = registrator.LayoutParser.ParseLayoutOrThrow("[1]");

            var costsEnding = Costs.Buildings.Barrier1.MapToEntityCosts(registrator);

            // The red ending is the last prototype RegisterData adds, and its prefab again uses
            // "End" in the file name.
            var protoEnding = db.Add(new BarrierProto(
                id: Ids.Barriers.BarrierEndingRed,
                strings: Proto.CreateStr(Ids.Barriers.BarrierEndingRed,
                    "Barrier Red (ending)",
                    description),
                layout: layoutEnding,
                costs: costsEnding,
                gfx: new LayoutEntityProto.Gfx
                (
                    prefabPath: "Assets/Structures/Barriers/BarrierEndRed.prefab"
                    , iconPath: "Assets/Structures/Icons/" +
                                Ids.Barriers.BarrierEndingRed.Value + ".png",
                    toolbarCategories: vehiclesCategory
                )));

            // Set correct icon size.
            protoStraight.AddParam(ToolbarIconSizeParam.TINY);
            // Icon sizes are set on the same four pieces as in the other two sets.
            protoCorner.AddParam(ToolbarIconSizeParam.TINY);
            protoTee.AddParam(ToolbarIconSizeParam.TINY);
            protoCross.AddParam(ToolbarIconSizeParam.TINY);

            // Set upgrades.
            protoStraight.SetNextTierIndirect(protoCorner);
            // Same order as the other two sets. The red ending gets no next tier, so it closes
            // this set's chain.
            protoCorner.SetNextTierIndirect(protoCross);
            protoCross.SetNextTierIndirect(protoTee);
            protoTee.SetNextTierIndirect(protoEnding);
        }
    }
}
