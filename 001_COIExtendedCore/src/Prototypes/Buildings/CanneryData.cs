/*
 * Registers a Cannery machine with its canning and fish-cutting recipes, changes the icon of the
 * existing cooking oil product, and adds recipes to base-game machines: assemblers for empty cans
 * and food can packs, and a chemical plant, mixers, a waste dump and a solid burner that consume
 * the fish scales and fish oil the Cannery produces. RegisterData runs four private steps, each
 * working only through the registrator. Every recipe is built from a builder chain and only
 * becomes part of the game when BuildAndAdd is called on it. Base machines and products are
 * fetched with GetOrThrow, so they must already be in the prototype database.
 */
using Mafi;
using Mafi.Base;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Localization;

namespace COIExtended.Core.Prototypes.Buildings {
  /// <summary>
  /// Has no fields, so calling RegisterData again would try to register the same machine and recipe
  /// ids a second time.
  /// </summary>
  public class CanneryData: IModData {
    /// <summary>
    /// Only registerCannery uses the Cannery machine it builds. None of the later steps look that
    /// machine up, so their order matters only for readability.
    /// </summary>
    public void RegisterData(ProtoRegistrator registrator) {
      registerCannery(registrator);
      changeCookingOilIcon(registrator);
      addEmptyCanRecipesToAssemblers(registrator);
      addFishByproductRecipes(registrator);
    }

    /// <summary>
    /// Local functions below capture registrator and, for burning, the burner proto fetched here.
    /// This keeps each tier's recipe on a single call.
    /// </summary>
    private void addFishByproductRecipes(ProtoRegistrator registrator) {
      MachineProto chemicalPlant2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.ChemicalPlant2);
      MachineProto mixerBasic = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.IndustrialMixer);
      MachineProto mixerAvanced = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.IndustrialMixerT2);
      MachineProto dump = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.WasteDump);
      MachineProto burner = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.SolidBurner);
      // 6 fish oil and 2 biomass give 2 antibiotics every 60 s.
      RecipeProtoBuilder.State stateAntibioticsRecipe = registrator
        .RecipeProtoBuilder.Start("Antibiotics from Fish Oil and Biomass", Ids.Recipes.AntibioticsFromFishOil, chemicalPlant2)
        .AddInput(6, Ids.Products.FishOil)
        .AddInput(2, Mafi.Base.Ids.Products.Biomass)
        .AddOutput(2, Mafi.Base.Ids.Products.Antibiotics)
        .SetDurationSeconds(60);
      // A finished builder chain does nothing until BuildAndAdd registers the recipe.
      stateAntibioticsRecipe.BuildAndAdd();
      // The basic and advanced mixer pairs use identical ingredients. The advanced mixer's 10 s
      // duration against 20 s doubles throughput, for example 16 fertilizer per 10 s instead of
      // per 20 s.
      prepareFertilizerRecipe(Ids.Recipes.FertilizerFromFishScales, 20.Seconds(), mixerBasic);
      prepareFertilizerRecipe(Ids.Recipes.FertilizerFromFishScalesT2, 10.Seconds(), mixerAvanced);
      prepareFertilizerDirtRecipe(Ids.Recipes.FertilizerFromDirtScales, 20.Seconds(), mixerBasic);
      prepareFertilizerDirtRecipe(Ids.Recipes.FertilizerFromDirtScalesT2, 10.Seconds(), mixerAvanced);
      // Passes 8 fish scales, burned every 10 s, with 4 units of polluted air as the output
      // quantity.
      prepareBurnScalesRecipe(
        Ids.Recipes.SolidBurnerFishScales, Ids.Products.FishScales, 8, 10.Seconds(), 4
      );
      // The dump consumes 2 fish oil every 2 s with no output. The destroy reason records the
      // removed oil as waste recycling, and partial execution is enabled at 1 percent.
      RecipeProtoBuilder.State stateOilDumpingRecipe = registrator
        .RecipeProtoBuilder.Start("Fish oil dumping", Ids.Recipes.WasteDisposalFishOil, dump)
        .SetProductsDestroyReason(DestroyReason.WasteRecycling)
        .AddInput(2, Ids.Products.FishOil)
        .SetDurationSeconds(2)
        .EnablePartialExecution(1.Percent());
      stateOilDumpingRecipe.BuildAndAdd();

      // Turns 4 compost, 8 fish scales and 4 water into 16 organic fertilizer, so 16 input units
      // give 16 output units. Only the machine and duration vary between callers.
      void prepareFertilizerRecipe(
        RecipeProto.ID recipeId, Duration duration, MachineProto machine
      ) {
        RecipeProtoBuilder.State stateFertilizerRecipe = registrator
          .RecipeProtoBuilder.Start("Fertilizer mixing", recipeId, machine)
          .AddInput(4, Mafi.Base.Ids.Products.Compost)
          .AddInput(8, Ids.Products.FishScales)
          .AddInput(4, Mafi.Base.Ids.Products.Water)
          .SetDuration(duration)
          .AddOutput(16, Mafi.Base.Ids.Products.FertilizerOrganic);
        stateFertilizerRecipe.BuildAndAdd();
      }

      // Same output and scales as the compost variant, but 3 of the 4 compost are replaced by
      // dirt, giving 1 compost and 3 dirt.
      void prepareFertilizerDirtRecipe(
        RecipeProto.ID recipeId, Duration duration, MachineProto machine
      ) {
        RecipeProtoBuilder.State stateFertilizerRecipe = registrator
          .RecipeProtoBuilder.Start("Fertilizer mixing (dirt)", recipeId, machine)
          .AddInput(1, Mafi.Base.Ids.Products.Compost)
          .AddInput(3, Mafi.Base.Ids.Products.Dirt)
          .AddInput(8, Ids.Products.FishScales)
          .AddInput(4, Mafi.Base.Ids.Products.Water)
          .SetDuration(duration)
          .AddOutput(16, Mafi.Base.Ids.Products.FertilizerOrganic);
        stateFertilizerRecipe.BuildAndAdd();
      }

      // Parameterised by product, quantity, duration and pollution, though only the fish-scale
      // recipe calls it. The polluted air goes to the port named "VIRTUAL" rather than a layout
      // letter.
      void prepareBurnScalesRecipe(
        RecipeProto.ID id, ProductProto.ID productToBurn, int quantity, Duration duration, int pollution
      ) {
        RecipeProtoBuilder.State stateBurnRecipe = registrator
          .RecipeProtoBuilder.Start("Burning", id, burner)
          .SetProductsDestroyReason(DestroyReason.WasteRecycling);
        stateBurnRecipe
          .AddInput(quantity, productToBurn)
          .SetDuration(duration)
          .AddOutput("VIRTUAL", Mafi.Base.Ids.Products.PollutedAir, pollution.Quantity());
        stateBurnRecipe.BuildAndAdd();
      }
    }

    /// <summary>
    /// Empty cans get a recipe on each assembler tier from iron, on higher tiers from steel, and on
    /// the top tier from aluminum. Food can packs are assembled on the three highest tiers.
    /// </summary>
    private void addEmptyCanRecipesToAssemblers(ProtoRegistrator registrator) {
      MachineProto assemblyManual = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyManual);
      MachineProto assemblyElectrified = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyElectrified);
      MachineProto assemblyElectrifiedT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyElectrifiedT2);
      MachineProto assemblyRoboticT1 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT1);
      MachineProto assemblyRoboticT2 = registrator.PrototypesDb.GetOrThrow<MachineProto>(Mafi.Base.Ids.Machines.AssemblyRoboticT2);
      // The iron tier number scales both input and output. T1 gives 1 iron to 12 cans, while T5
      // gives 5 iron to 60 cans, all per 40 s.
      prepareEmptyCanRecipeIron("Empty can production T1 (iron)", Ids.Recipes.EmptyCanProductionT1Iron,
        assemblyManual, 40.Seconds(), 1);
      prepareEmptyCanRecipeIron("Empty can production T2 (iron)", Ids.Recipes.EmptyCanProductionT2Iron,
        assemblyElectrified, 40.Seconds(), 2);
      prepareEmptyCanRecipeIron("Empty can production T3 (iron)", Ids.Recipes.EmptyCanProductionT3Iron,
        assemblyElectrifiedT2, 40.Seconds(), 3);
      prepareEmptyCanRecipeIron("Empty can production T4 (iron)", Ids.Recipes.EmptyCanProductionT4Iron,
        assemblyRoboticT1, 40.Seconds(), 4);
      prepareEmptyCanRecipeIron("Empty can production T5 (iron)", Ids.Recipes.EmptyCanProductionT5Iron,
        assemblyRoboticT2, 40.Seconds(), 5);
      // The steel tier count restarts at 1 on the third assembler. This gives 1 steel to 24 cans
      // per 30 s on T3, up to 3 steel to 72 cans on T5.
      prepareEmptyCanRecipeSteel("Empty can production T3 (steel)", Ids.Recipes.EmptyCanProductionT3Steel,
        assemblyElectrifiedT2, 30.Seconds(), 1);
      prepareEmptyCanRecipeSteel("Empty can production T4 (steel)", Ids.Recipes.EmptyCanProductionT4Steel,
        assemblyRoboticT1, 30.Seconds(), 2);
      prepareEmptyCanRecipeSteel("Empty can production T5 (steel)", Ids.Recipes.EmptyCanProductionT5Steel,
        assemblyRoboticT2, 30.Seconds(), 3);
      // The aluminum recipe exists only on the top robotic assembler and gives 1 aluminum to 24
      // cans per 20 s.
      prepareEmptyCanRecipeAluminum("Empty can production T5 (aluminum)", Ids.Recipes.EmptyCanProductionT5Aluminum,
        assemblyRoboticT2, 20.Seconds(), 1);
      // Each pack needs one can of each of the three food kinds, with 5 + 5 + 5 cans becoming 5
      // packs. The three tiers differ only in machine and duration: 40, 20 and 10 s.
      RecipeProtoBuilder.State foodCanPackT1 = registrator
        .RecipeProtoBuilder.Start("Food can pack assembly", Ids.Recipes.FoodCanPackT1, assemblyElectrifiedT2)
        .AddInput(5, Ids.Products.FoodCanFish)
        .AddInput(5, Ids.Products.FoodCanFruit)
        .AddInput(5, Ids.Products.FoodCanVegetables)
        .AddOutput(5, Ids.Products.FoodCanPack)
        .SetDurationSeconds(40);
      foodCanPackT1.BuildAndAdd();
      RecipeProtoBuilder.State foodCanPackT2 = registrator
        .RecipeProtoBuilder.Start("Food can pack assembly", Ids.Recipes.FoodCanPackT2, assemblyRoboticT1)
        .AddInput(5, Ids.Products.FoodCanFish)
        .AddInput(5, Ids.Products.FoodCanFruit)
        .AddInput(5, Ids.Products.FoodCanVegetables)
        .AddOutput(5, Ids.Products.FoodCanPack)
        .SetDurationSeconds(20);
      foodCanPackT2.BuildAndAdd();
      RecipeProtoBuilder.State foodCanPackT3 = registrator
        .RecipeProtoBuilder.Start("Food can pack assembly", Ids.Recipes.FoodCanPackT3, assemblyRoboticT2)
        .AddInput(5, Ids.Products.FoodCanFish)
        .AddInput(5, Ids.Products.FoodCanFruit)
        .AddInput(5, Ids.Products.FoodCanVegetables)
        .AddOutput(5, Ids.Products.FoodCanPack)
        .SetDurationSeconds(10);
      foodCanPackT3.BuildAndAdd();

      // Every caller passes recipeTier explicitly, so the default of 1 is not used. Input and
      // output both scale with it, keeping a fixed 12 cans per iron.
      void prepareEmptyCanRecipeIron(
        string name, RecipeProto.ID recipeId, MachineProto machine, Duration duration, int recipeTier = 1
      ) {
        RecipeProtoBuilder.State recipeBuilder = registrator.RecipeProtoBuilder.Start(name, recipeId, machine);
        recipeBuilder
          .AddInput(recipeTier, Mafi.Base.Ids.Products.Iron)
          .SetDuration(duration)
          .AddOutput(12 * recipeTier, Ids.Products.FoodCanEmpty);
        recipeBuilder.BuildAndAdd();
      }

      // Same scheme as iron but with 24 cans per steel, so steel yields twice the cans per unit of
      // metal.
      void prepareEmptyCanRecipeSteel(
        string name, RecipeProto.ID recipeId, MachineProto machine, Duration duration, int recipeTier = 1
      ) {
        RecipeProtoBuilder.State recipeBuilder = registrator.RecipeProtoBuilder.Start(name, recipeId, machine);
        recipeBuilder
          .AddInput(recipeTier, Mafi.Base.Ids.Products.Steel)
          .SetDuration(duration)
          .AddOutput(24 * recipeTier, Ids.Products.FoodCanEmpty);
        recipeBuilder.BuildAndAdd();
      }

      // Same 24-cans-per-unit ratio as steel, using aluminum as the only input.
      void prepareEmptyCanRecipeAluminum(
        string name, RecipeProto.ID recipeId, MachineProto machine, Duration duration, int recipeTier = 1
      ) {
        RecipeProtoBuilder.State recipeBuilder = registrator.RecipeProtoBuilder.Start(name, recipeId, machine);
        recipeBuilder
          .AddInput(recipeTier, Mafi.Base.Ids.Products.Aluminum)
          .SetDuration(duration)
          .AddOutput(24 * recipeTier, Ids.Products.FoodCanEmpty);
        recipeBuilder.BuildAndAdd();
      }
    }

    /// <summary>
    /// Edits the already registered cooking oil product in place instead of creating a new one. The
    /// icon path is written through SetPrivateProperty on its Graphics.
    /// </summary>
    private void changeCookingOilIcon(ProtoRegistrator registrator) {
      ProductProto cookingOil = registrator.PrototypesDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.CookingOil);
      cookingOil.Graphics.SetPrivateProperty("IconPath", "Assets/Agriculture/Icons/CookingOil.svg");
    }

    /// <summary>
    /// Builds the Cannery and keeps the MachineProto that BuildAndAdd returns, so all recipes below
    /// can be attached to it.
    /// </summary>
    private void registerCannery(ProtoRegistrator registrator) {
      // The single letters in the layout, A to C on the right and D to G on the left, are the port
      // names the recipes below pass as their third argument. A port letter used in a recipe must
      // appear here.
      MachineProto machineProto = registrator
        .MachineProtoBuilder.Start("Cannery", Ids.Machines.Cannery, "name of a machine")
        .Description("Constructs a specialized Cannery that efficiently processes fresh fish and seals them in cans, providing a sustainable and storable food source to support your growing population.", "short description of a machine")
        .SetCost(Costs.Machines.Cannery)
        .SetElectricityConsumption(100.Kw())
        .SetCategories(Mafi.Base.Ids.ToolbarCategories.MachinesFood)
        .SetLayout(
          "   [3][3][3][3][3][3]   ",
          "D#<[4][4][4][4][4][4]<A#",
          "E#<[4][4][4][4][4][4]<B#",
          "F~<[4][4][4][4][4][4]<C#",
          "   [3][3][3][3][3][3]   ",
          "G@<[3][3][3][3][3][3]   ")
        .SetPrefabPath("Assets/Agriculture/Buildings/Cannery.prefab")
        .SetCustomIconPath("Assets/Agriculture/Icons/Cannery.png")
        .BuildAndAdd();
      // Port A takes the whole catch, C takes empty cans, and D emits canned fish. Anchovies need
      // 12 fish per 6 cans of fish, while sardines need only 7.
      RecipeProtoBuilder.State cannedFishRecipeAnchovies = registrator
        .RecipeProtoBuilder
        .Start("Fish canning from Anchovies", Ids.Recipes.CannedFishFromAnchovies, machineProto)
        .AddInput(12, Ids.Products.Anchovies, "A")
        .AddInput(1, Ids.Products.FoodCanEmpty, "C")
        .AddOutput(6, Ids.Products.FoodCanFish, "D")
        .SetDurationSeconds(15);
      cannedFishRecipeAnchovies.BuildAndAdd();
      RecipeProtoBuilder.State cannedFishRecipeSardines = registrator
        .RecipeProtoBuilder.Start("Fish canning from Sardines", Ids.Recipes.CannedFishFromSardines, machineProto)
        .AddInput(7, Ids.Products.Sardines, "A")
        .AddInput(1, Ids.Products.FoodCanEmpty, "C")
        .AddOutput(6, Ids.Products.FoodCanFish, "D")
        .SetDurationSeconds(15);
      cannedFishRecipeSardines.BuildAndAdd();
      // Raw fish enters through its own port B and uses 3 empty cans per batch. This gives 10 raw
      // fish and 3 cans to 18 canned fish per 20 s.
      RecipeProtoBuilder.State cannedFishRecipeRawFish = registrator
        .RecipeProtoBuilder.Start("Fish canning from Raw Fish", Ids.Recipes.CannedFishFromRawFish, machineProto)
        .AddInput(10, Ids.Products.RawFish, "B")
        .AddInput(3, Ids.Products.FoodCanEmpty, "C")
        .AddOutput(18, Ids.Products.FoodCanFish, "D")
        .SetDurationSeconds(20);
      cannedFishRecipeRawFish.BuildAndAdd();
      // The cutting recipes share a 15 s duration, sending raw fish out of E and scales out of F.
      // Larger fish give more per unit: 10 mackerel give 18 raw fish, while 1 swordfish gives 8.
      RecipeProtoBuilder.State conversionFishToRawFishMackerel = registrator
        .RecipeProtoBuilder.Start("Raw Fish from Mackerel", Ids.Recipes.RawFishFromMackerel,
          machineProto)
        .AddInput(10, Ids.Products.Mackerel, "A")
        .AddOutput(18, Ids.Products.RawFish, "E")
        .AddOutput(4, Ids.Products.FishScales, "F")
        .SetDurationSeconds(15);
      conversionFishToRawFishMackerel.BuildAndAdd();
      RecipeProtoBuilder.State conversionFishToRawFishCod = registrator
        .RecipeProtoBuilder.Start("Raw Fish from Cod", Ids.Recipes.RawFishFromCod, machineProto)
        .AddInput(5, Ids.Products.Cod, "A")
        .AddOutput(13, Ids.Products.RawFish, "E")
        .AddOutput(5, Ids.Products.FishScales, "F")
        .SetDurationSeconds(15);
      conversionFishToRawFishCod.BuildAndAdd();
      // Tuna and swordfish also produce fish oil on port G, which feeds the antibiotics and
      // dumping recipes. For example, 2 tuna give 10 raw fish, 6 scales and 6 oil.
      RecipeProtoBuilder.State conversionFishToRawFishTuna = registrator
        .RecipeProtoBuilder.Start("Raw Fish from Tuna", Ids.Recipes.RawFishFromTuna, machineProto)
        .AddInput(2, Ids.Products.Tuna, "A")
        .AddOutput(10, Ids.Products.RawFish, "E")
        .AddOutput(6, Ids.Products.FishScales, "F")
        .AddOutput(6, Ids.Products.FishOil, "G")
        .SetDurationSeconds(15);
      conversionFishToRawFishTuna.BuildAndAdd();
      RecipeProtoBuilder.State conversionFishToRawFishSwordfish = registrator
        .RecipeProtoBuilder.Start(
          "Raw Fish from Swordfish", Ids.Recipes.RawFishFromSwordfish, machineProto)
        .AddInput(1, Ids.Products.Swordfish, "A")
        .AddOutput(8, Ids.Products.RawFish, "E")
        .AddOutput(8, Ids.Products.FishScales, "F")
        .AddOutput(8, Ids.Products.FishOil, "G")
        .SetDurationSeconds(15);
      conversionFishToRawFishSwordfish.BuildAndAdd();
      // Fruit and vegetables reuse port A for input and C for cans, but output through E, the port
      // raw fish uses. Each turns 10 produce and 3 cans into 18 canned goods per 30 s.
      RecipeProtoBuilder.State cannedFruitRecipe = registrator
        .RecipeProtoBuilder.Start("Fruit canning", Ids.Recipes.CannedFruitProduction, machineProto)
        .AddInput(10, Mafi.Base.Ids.Products.Fruit, "A")
        .AddInput(3, Ids.Products.FoodCanEmpty, "C")
        .AddOutput(18, Ids.Products.FoodCanFruit, "E")
        .SetDurationSeconds(30);
      cannedFruitRecipe.BuildAndAdd();
      RecipeProtoBuilder.State cannedVegetablesRecipe = registrator
        .RecipeProtoBuilder.Start(
          "Vegetable canning", Ids.Recipes.CannedVegetablesProduction, machineProto)
        .AddInput(10, Mafi.Base.Ids.Products.Vegetables, "A")
        .AddInput(3, Ids.Products.FoodCanEmpty, "C")
        .AddOutput(18, Ids.Products.FoodCanVegetables, "E")
        .SetDurationSeconds(30);
      cannedVegetablesRecipe.BuildAndAdd();
    }
  }
}
