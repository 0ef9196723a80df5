/*
 * Builds and registers the three fishing dock prototypes, links them into an upgrade chain and
 * adds a shredder recipe that turns fish scales into biomass. It also exposes a static table of
 * per-fish figures. RegisterData is the single entry point and calls its helpers in a fixed order
 * on one shared ProtosDb. Each tier helper looks up the products it needs, parses a 16-row layout,
 * builds bait options and buffer sizes, then adds a FishFarmProto. The upgrade step reads the
 * three docks back by id, so it must run after all of them exist.
 */
using System.Linq;
using COIExtended.Core.Prototypes.Buildings.FishFarm;
using Mafi;
using Mafi.Base;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Ports.Io;
using Mafi.Core.Entities.Static;

namespace COIExtended.Core.Prototypes.Buildings
{
    /// <summary>
    /// Registers prototypes for the fish farm buildings (Tier I, II, III).
    /// </summary>
    public partial class FishFarmsData : IModData
    {
        /// <summary>
        /// Fish data including catch rates, minimum tiers and raw meat values.
        /// </summary>
        public static readonly ImmutableArray<FishData> AllFishTypes = ImmutableArray.Create(
            new FishData(Ids.Products.Anchovies, 7.25f, 1, 1f), // Tier I
            new FishData(Ids.Products.Sardines, 7.25f, 1, 1.6f), // Tier I
            new FishData(Ids.Products.Mackerel, 8f, 2, 3.6f), // Tier II
            new FishData(Ids.Products.Cod, 5.5f, 2, 5.2f), // Tier II
            new FishData(Ids.Products.Tuna, 3.2f, 3, 9.5f), // Tier III
            new FishData(Ids.Products.Swordfish, 2.3f, 3, 14.5f)); // Tier III

        /// <summary>
        /// Represents fish data for catch rates and tier access.
        /// </summary>
        public readonly struct FishData
        {
            /// <summary>
            /// Product that the entry describes; AllFishTypes holds one entry per fish, six in all.
            /// </summary>
            public readonly ProductProto.ID ProductId;
            public readonly float BaseCatchPerMonth;
            /// <summary>
            /// Ranges from 1 to 3 in the table, and each fish's value matches the dock that catches
            /// it: sardines and anchovies are the catches of Tier I, mackerel and cod of Tier II,
            /// tuna and swordfish of Tier III.
            /// </summary>
            public readonly int MinimumTier;
            /// <summary>
            /// Rises with tier in the table, from 1 for anchovies to 14.5 for swordfish.
            /// </summary>
            public readonly float RawMeatValue;

            /// <summary>
            /// Stores the four arguments as given, with no range checks, so table entries must
            /// already hold sensible values.
            /// </summary>
            public FishData(ProductProto.ID productId, float baseCatchPerMonth, int minimumTier, float rawMeatValue)
            {
                ProductId = productId;
                BaseCatchPerMonth = baseCatchPerMonth;
                MinimumTier = minimumTier;
                RawMeatValue = rawMeatValue;
            }
        }

        /// <summary>
        /// Registers Tier I, II, and III fish farm prototypes with tier-specific fish access and bait options.
        /// </summary>
        public void RegisterData(ProtoRegistrator registrator)
        {
            // Taken once and handed to every helper; the helpers also reach the same database
            // through registrator.PrototypesDb for the layout parser and port shapes.
            ProtosDb prototypesDb = registrator.PrototypesDb;

            addParamsToFishProducts(prototypesDb);
            // Each tier helper fetches its fish and bait products with GetOrThrow, so those
            // product ids must already be registered when these calls run, otherwise registration
            // stops with an exception.
            registerFishingDockT1(registrator, prototypesDb);
            registerFishingDockT2(registrator, prototypesDb);
            registerFishingDockT3(registrator, prototypesDb);
            // Must follow the three tier calls, since it fetches all three docks with GetOrThrow
            // and then links them.
            registerFishingDockUpgrades(prototypesDb);
            // Runs last. It changes the shredder proto, so the shredder must already be in the
            // database.
            registerFishRelatedRecipe(registrator, prototypesDb);
        }

        /// <summary>
        /// Adds one recipe to the shredder and gives that machine an extra input port for it.
        /// </summary>
        private void registerFishRelatedRecipe(ProtoRegistrator registrator, ProtosDb prototypesDb)
        {
            MachineProto shredder = prototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.Shredder);
            // This changes the shared shredder proto, so the extra loose-material port belongs to
            // the machine as a whole, not just to this recipe.
            shredder.AddInputPort(registrator.PrototypesDb.GetOrThrow<IoPortShapeProto>(Mafi.Base.Ids.IoPortShapes.LooseMaterialConveyor));

            // Converts fish scales to biomass one to one: 4 in and 4 out every 5 seconds, which is
            // 12 cycles and 48 units of each per minute.
            registrator.RecipeProtoBuilder.Start("Shredding fish scales", Ids.Recipes.ShreddingFishScales, shredder)
            .AddInput(4, Ids.Products.FishScales)
            .AddOutput(4, Mafi.Base.Ids.Products.Biomass)
            .SetDuration(5.Seconds())
            .BuildAndAdd();
        }

        private static void registerFishingDockT1(ProtoRegistrator registrator, ProtosDb prototypesDb)
        {
            // GetOrThrow stops registration if any of these products is not yet in the database.
            ProductProto meatTrimmings = prototypesDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.MeatTrimmings);
            ProductProto sardines = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Sardines);
            ProductProto anchovies = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Anchovies);

            Mafi.Core.Entities.Static.StaticEntityProto.ID buildingId = Ids.Buildings.FishingDock;
            Proto.Str strings = Proto.CreateStr(Ids.Buildings.FishingDock, "Fishing Dock", "A simple, wooden structure ideal for early-game island settlements, catching sardines and anchovies. It requires no inputs or outputs, relying on small boats and manual labor. Optional bait, like meat trimmings, boosts catch rates, enhancing early resource gathering.");

            // Tiles are accepted when they carry no constraint or an ocean constraint. The rows
            // form 16 lines: 3 narrow rows, 10 full-width rows, then 3 narrow rows again. None
            // contains a port character, so the parsed layout has no IO ports.
            EntityLayout layout = new EntityLayoutParser(registrator.PrototypesDb).ParseLayoutOrThrow(new EntityLayoutParams((LayoutTile x) => x.Constraint == LayoutTileConstraint.None || x.Constraint.HasAnyConstraints(LayoutTileConstraint.Ocean), new CustomLayoutToken[3]
            {
                new CustomLayoutToken("~0!", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-10, h, LayoutTileConstraint.Ocean)),
                new CustomLayoutToken("{0!", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-10, h, LayoutTileConstraint.None, null, null, 0)),
                new CustomLayoutToken("~~~", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-12, -10, LayoutTileConstraint.Ocean))
            }), "~2!{2!{2!{2!                                 ".Repeat(3)
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)".Repeat(10))
                .Concat("~2!{2!{2!{2!                                 ".Repeat(3)).ToArray());

            // Cost figures come from the Costs table entry for this tier, converted through the
            // registrator.
            EntityCosts costs = Costs.Buildings.FishingDock.MapToEntityCosts(registrator);

            // A single bait, meat trimmings. Later tiers add fish as bait and give meat trimmings
            // a smaller bonus: 15% at Tier II and 10% at Tier III.
            ImmutableArray<FishFarmProto.BaitOption> baitOptions = ImmutableArray.Create(
                new FishFarmProto.BaitOption(meatTrimmings, 20.Percent()) // +20% efficiency
            );

            // Bait per day rises by tier: 0.3 here, 0.35 at Tier II and 0.4 at Tier III.
            PartialQuantity baitPerDay = 0.3.Quantity();
            // Input storage is 1200 times the bait per day, rounded up and capped at 200. Here
            // 0.3 * 1200 = 360, which is capped to 200. Tiers II and III also land on 200 (420 and
            // 480 before the cap), so any bait per day of at least 1/6 gives the same storage.
            Quantity maxInputStorage = (baitPerDay * 1200).ToQuantityCeiled().Min(200.Quantity());
            // Product and IO capacities are 200 at all three tiers.
            Quantity outputProductCapacity = 200.Quantity();
            Quantity outputIoCapacity = 200.Quantity();

            // 'C' and 'D' are the layout characters of the unit and loose bait input ports.
            char[] baitInputPorts = new char[2] { 'C', 'D' };
            ImmutableArray<Mafi.Core.Entities.Animations.AnimationParams> animationParams = ImmutableArray<Mafi.Core.Entities.Animations.AnimationParams>.Empty; // No animations
            // Same hitbox at every tier: 6 by 0 by 0.75 tiles.
            RelTile3f hitboxSize = new RelTile3f(6.ToFix32(), 0.ToFix32(), 0.75.ToFix32());
            // Places the dock in the food machines toolbar category; the nullable result goes
            // unchanged into the Gfx arguments.
            ImmutableArray<ToolbarEntryData>? toolbarCategories = registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.MachinesFood);

            // Registers the finished proto under buildingId; the upgrade step later reads it back
            // by that id as a FishFarmProto.
            prototypesDb.Add(new FishFarmProto(
                id: buildingId,
                strings: strings,
                layout: layout,
                costs: costs,
                baitOptions: baitOptions,
                baitPerDay: baitPerDay,
                baitBufferCapacity: maxInputStorage,
                fishTypeA: sardines, // Available in Tier I
                fishTypeB: anchovies, // Available in Tier I
                outputProductCapacity: outputProductCapacity,
                outputIoCapacity: outputIoCapacity,
                baitInputPortUnit: baitInputPorts[0],
                baitInputPortLoose: baitInputPorts[1],
                fishTypeAOutputPortName: 'X', // Not used, no IO ports
                fishTypeBOutputPortName: 'Y', // Not used, no IO ports
                animations: animationParams,
                gfx: new LayoutEntityProto.Gfx("Assets/Agriculture/Buildings/FishingDock.prefab",
                    hitboxSize,
                    "Assets/Agriculture/Icons/FishingDock.png",
                    default(ColorRgba),
                    false,
                    null,
                    toolbarCategories,
                    false,
                    true,
                    null,
                    null,
                    default(ImmutableArray<string>),
                    null,
                    int.MaxValue,
                    false,
                    false,
                    null,
                    false)
            ), false);
        }

        private static void registerFishingDockT2(ProtoRegistrator registrator, ProtosDb prototypesDb)
        {
            // Anchovies, sardines and meat trimmings are fetched only for use as bait; mackerel
            // and cod are the catch.
            ProductProto anchovies = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Anchovies);
            ProductProto sardines = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Sardines);
            ProductProto meatTrimmings = prototypesDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.MeatTrimmings);
            ProductProto mackerel = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Mackerel);
            ProductProto cod = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Cod);

            Mafi.Core.Entities.Static.StaticEntityProto.ID buildingId = Ids.Buildings.FishingDockT2;
            Proto.Str strings = Proto.CreateStr(Ids.Buildings.FishingDockT2, "Fishing Dock II", "An upgraded, land-based facility that catches mackerel and cod while retaining access to lower-tier fish like sardines and anchovies. It introduces conveyor belt integration for efficient fish transport via input and output ports. Multiple bait options, including anchovies, sardines, or meat trimmings, significantly increase yields, supporting mid-game logistics.");

            // 16 rows: 3 narrow, 5 full, then four rows ending in port tokens for 'A', 'B', 'C'
            // and 'D', then 1 full and 3 narrow. 'A' and 'B' use '>#' and match the two fish
            // output port names. 'C' uses '<#' and 'D' uses '<~', matching the unit and loose bait
            // input ports. Every row is padded to the same width, so the ports sit at the right
            // edge.
            EntityLayout layout = new EntityLayoutParser(registrator.PrototypesDb).ParseLayoutOrThrow(new EntityLayoutParams((LayoutTile x) => x.Constraint == LayoutTileConstraint.None || x.Constraint.HasAnyConstraints(LayoutTileConstraint.Ocean), new CustomLayoutToken[3]
            {
                new CustomLayoutToken("~0!", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-10, h, LayoutTileConstraint.Ocean)),
                new CustomLayoutToken("{0!", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-10, h, LayoutTileConstraint.None, null, null, 0)),
                new CustomLayoutToken("~~~", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-12, -10, LayoutTileConstraint.Ocean))
            }), "~2!{2!{2!{2!                                    ".Repeat(3)
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)   ".Repeat(5))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)>#A".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)>#B".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)<#C".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)<~D".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)   ".Repeat(1))
                .Concat("~2!{2!{2!{2!                                    ".Repeat(3)).ToArray());

            // Costs come from the Tier II entry of the Costs table.
            EntityCosts costs = Costs.Buildings.FishingDock2.MapToEntityCosts(registrator);

            // Sardines give the largest bonus here, +60%, twice that of anchovies. Meat trimmings
            // drop to +15% from the +20% they give at Tier I.
            ImmutableArray<FishFarmProto.BaitOption> baitOptions = ImmutableArray.Create(
                new FishFarmProto.BaitOption(anchovies, 30.Percent()), // +30% efficiency
                new FishFarmProto.BaitOption(sardines, 60.Percent()), // +60% efficiency
                new FishFarmProto.BaitOption(meatTrimmings, 15.Percent()) // +15% efficiency
            );

            PartialQuantity baitPerDay = 0.35.Quantity();
            Quantity maxInputStorage = (baitPerDay * 1200).ToQuantityCeiled().Min(200.Quantity());
            Quantity outputProductCapacity = 200.Quantity();
            Quantity outputIoCapacity = 200.Quantity();

            // Here both characters exist in the layout, on the '<#C' and '<~D' rows.
            char[] baitInputPorts = new char[2] { 'C', 'D' };
            ImmutableArray<Mafi.Core.Entities.Animations.AnimationParams> animationParams = ImmutableArray<Mafi.Core.Entities.Animations.AnimationParams>.Empty;
            RelTile3f hitboxSize = new RelTile3f(6.ToFix32(), 0.ToFix32(), 0.75.ToFix32());
            ImmutableArray<ToolbarEntryData>? toolbarCategories = registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.MachinesFood);

            // Only mackerel and cod are passed as catches; their output goes through ports 'A' and
            // 'B'.
            prototypesDb.Add(new FishFarmProto(
                id: buildingId,
                strings: strings,
                layout: layout,
                costs: costs,
                baitOptions: baitOptions,
                baitPerDay: baitPerDay,
                baitBufferCapacity: maxInputStorage,
                fishTypeA: mackerel, // Tier II fish
                fishTypeB: cod, // Tier II fish
                outputProductCapacity: outputProductCapacity,
                outputIoCapacity: outputIoCapacity,
                baitInputPortUnit: baitInputPorts[0],
                baitInputPortLoose: baitInputPorts[1],
                fishTypeAOutputPortName: 'A',
                fishTypeBOutputPortName: 'B',
                animations: animationParams,
                gfx: new LayoutEntityProto.Gfx("Assets/Agriculture/Buildings/FishingDock2.prefab",
                    hitboxSize,
                    "Assets/Agriculture/Icons/FishingDock2.png",
                    default(ColorRgba),
                    false,
                    null,
                    toolbarCategories,
                    false,
                    true,
                    null,
                    null,
                    default(ImmutableArray<string>),
                    null,
                    int.MaxValue,
                    false,
                    false,
                    null,
                    false)
            ), false);
        }

        /// <summary>
        /// Tier III uses the same 16-row, four-port layout as Tier II. Only the fish, baits, costs,
        /// bait per day and graphics differ.
        /// </summary>
        private static void registerFishingDockT3(ProtoRegistrator registrator, ProtosDb prototypesDb)
        {
            // Of these seven products, five serve only as bait, and tuna and swordfish are the
            // catch.
            ProductProto mackerel = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Mackerel);
            ProductProto cod = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Cod);
            ProductProto anchovies = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Anchovies);
            ProductProto sardines = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Sardines);
            ProductProto meatTrimmings = prototypesDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.MeatTrimmings);
            ProductProto tuna = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Tuna);
            ProductProto swordfish = prototypesDb.GetOrThrow<ProductProto>(Ids.Products.Swordfish);

            Mafi.Core.Entities.Static.StaticEntityProto.ID buildingId = Ids.Buildings.FishingDockT3;
            Proto.Str strings = Proto.CreateStr(Ids.Buildings.FishingDockT3, "Fishing Dock III", "A high-tech facility that catches premium tuna and swordfish, alongside all lower-tier fish, with enhanced efficiency. Advanced automation and AI reduce worker requirements, streamlining processing. It supports multiple bait types for maximum catch rates and integrates seamlessly with conveyor systems for optimized late-game production.");

            // Character for character the same layout as Tier II, so ports A to D sit in the same
            // places.
            EntityLayout layout = new EntityLayoutParser(registrator.PrototypesDb).ParseLayoutOrThrow(new EntityLayoutParams((LayoutTile x) => x.Constraint == LayoutTileConstraint.None || x.Constraint.HasAnyConstraints(LayoutTileConstraint.Ocean), new CustomLayoutToken[3]
            {
                new CustomLayoutToken("~0!", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-10, h, LayoutTileConstraint.Ocean)),
                new CustomLayoutToken("{0!", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-10, h, LayoutTileConstraint.None, null, null, 0)),
                new CustomLayoutToken("~~~", (EntityLayoutParams p, int h) => new LayoutTokenSpec(-12, -10, LayoutTileConstraint.Ocean))
            }), "~2!{2!{2!{2!                                    ".Repeat(3)
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)   ".Repeat(5))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)>#A".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)>#B".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)<#C".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)<~D".Repeat(1))
                .Concat("~2!{2!{2!{2!{2!{2!{2!{4!{4!{4!{4!{4!{4!(4)(4)   ".Repeat(1))
                .Concat("~2!{2!{2!{2!                                    ".Repeat(3)).ToArray());

            // Costs come from the Tier III entry of the Costs table.
            EntityCosts costs = Costs.Buildings.FishingDock3.MapToEntityCosts(registrator);

            // Five baits. The Tier II catches give the largest bonuses: cod +150% and mackerel
            // +75%. Anchovies and sardines get two thirds of what they give at Tier II: 20%
            // against 30%, and 40% against 60%.
            ImmutableArray<FishFarmProto.BaitOption> baitOptions = ImmutableArray.Create(
                new FishFarmProto.BaitOption(mackerel, 75.Percent()), // +75% efficiency
                new FishFarmProto.BaitOption(cod, 150.Percent()), // +150% efficiency
                new FishFarmProto.BaitOption(anchovies, 20.Percent()), // +20% efficiency
                new FishFarmProto.BaitOption(sardines, 40.Percent()), // +40% efficiency
                new FishFarmProto.BaitOption(meatTrimmings, 10.Percent()) // +10% efficiency
            );

            PartialQuantity baitPerDay = 0.4.Quantity();
            Quantity maxInputStorage = (baitPerDay * 1200).ToQuantityCeiled().Min(200.Quantity());
            Quantity outputProductCapacity = 200.Quantity();
            Quantity outputIoCapacity = 200.Quantity();

            char[] baitInputPorts = new char[2] { 'C', 'D' };
            ImmutableArray<Mafi.Core.Entities.Animations.AnimationParams> animationParams = ImmutableArray<Mafi.Core.Entities.Animations.AnimationParams>.Empty;
            RelTile3f hitboxSize = new RelTile3f(6.ToFix32(), 0.ToFix32(), 0.75.ToFix32());
            ImmutableArray<ToolbarEntryData>? toolbarCategories = registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.MachinesFood);

            // Tuna leaves through port 'A' and swordfish through port 'B'.
            prototypesDb.Add(new FishFarmProto(
                id: buildingId,
                strings: strings,
                layout: layout,
                costs: costs,
                baitOptions: baitOptions,
                baitPerDay: baitPerDay,
                baitBufferCapacity: maxInputStorage,
                fishTypeA: tuna, // Tier III fish
                fishTypeB: swordfish, // Tier III fish
                outputProductCapacity: outputProductCapacity,
                outputIoCapacity: outputIoCapacity,
                baitInputPortUnit: baitInputPorts[0],
                baitInputPortLoose: baitInputPorts[1],
                fishTypeAOutputPortName: 'A',
                fishTypeBOutputPortName: 'B',
                animations: animationParams,
                gfx: new LayoutEntityProto.Gfx("Assets/Agriculture/Buildings/FishingDock3.prefab",
                    hitboxSize,
                    "Assets/Agriculture/Icons/FishingDock3.png",
                    default(ColorRgba),
                    false,
                    null,
                    toolbarCategories,
                    false,
                    true,
                    null,
                    null,
                    default(ImmutableArray<string>),
                    null,
                    int.MaxValue,
                    false,
                    false,
                    null,
                    false)
            ), false);
        }

        /// <summary>
        /// Links the three docks into one upgrade chain and sets the tier number shown in the UI.
        /// </summary>
        private static void registerFishingDockUpgrades(ProtosDb prototypesDb)
        {
            // Register upgrade path
            FishFarmProto fishingDock1 = prototypesDb.GetOrThrow<FishFarmProto>(Ids.Buildings.FishingDock);
            FishFarmProto fishingDock2 = prototypesDb.GetOrThrow<FishFarmProto>(Ids.Buildings.FishingDockT2);
            FishFarmProto fishingDock3 = prototypesDb.GetOrThrow<FishFarmProto>(Ids.Buildings.FishingDockT3);

            // The chain runs from 1 to 2 to 3. Tier III gets no next tier, so it ends the chain.
            // Both links need the target proto already registered, which RegisterData ensures by
            // calling this method after the tier helpers.
            fishingDock1.SetNextTier(fishingDock2);
            fishingDock2.SetNextTier(fishingDock3);

            // Update TierNumberForUi
            fishingDock1.TierData.TierNumberForUi = 1;
            // Each dock gets its own UI tier number, matching its place in the chain.
            fishingDock2.TierData.TierNumberForUi = 2;
            fishingDock3.TierData.TierNumberForUi = 3;
        }

        /// <summary>
        /// Gets fish data for a specific product.
        /// </summary>
        public static FishData? GetFishData(ProductProto product)
        {
            // Reads product.Id directly, so a null product throws a NullReferenceException instead
            // of returning null.
            return GetFishData(product.Id);
        }
    }
}
