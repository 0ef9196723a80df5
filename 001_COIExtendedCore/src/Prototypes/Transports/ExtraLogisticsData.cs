/*
 * Changes game prototypes at registration time, mostly according to mod settings. It scales waste
 * dump recipe quantities, resizes the settlement food module buffers, rebuilds the stacker
 * prototype, and can lift storage transfer limits and mark every product as storable. RegisterData
 * runs the five steps in turn, and all but the stacker step read their own setting from
 * ModSettingsDb.Instance. Each step changes prototypes already in the registrator's PrototypesDb
 * in place, through reflection helpers that write private properties and fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COIExtended.Core.UserSettings;
using Mafi;
using Mafi.Base;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Gfx;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Serialization;

namespace COIExtended.Core.Prototypes.Transports;

internal class ExtraLogisticsData : IModData {
  public void RegisterData(ProtoRegistrator registrator) {

    adjustLiquidDumpRecipes(registrator);
    adjustFoodMarketStorageLimitsAndBuffers(registrator);
    adjustStackerThroughput(registrator);
    removeThroughputLimitFromStorages(registrator);
    setAllProductsStorableIsTrue(registrator);
  }

  /// <summary>
  /// Sets the tier 1 module to 2 buffers and tier 2 to 3, then multiplies each module's per-buffer
  /// capacity by the dropdown multiplier. For example, a capacity of 100 with multiplier 3 becomes
  /// 300, so tier 2 then holds 3 × 300. A multiplier of 1 leaves capacity as it was.
  /// </summary>
  private static void adjustFoodMarketStorageLimitsAndBuffers(ProtoRegistrator registrator) {
    int multiplier = ModSettingsDb.Instance
                                  .GetInnerSettingValue<ModSettingDropdown>(
                                      Ids.Settings.FoodMarketCapacityMultiplier)
                                  .AsInt();
    SettlementFoodModuleProto foodModule =
        registrator.PrototypesDb.Get<SettlementFoodModuleProto>(
                        Mafi.Base.Ids.Buildings.SettlementFoodModule)
                   .Value;

    SettlementFoodModuleProto foodModuleT2 =
        registrator.PrototypesDb.Get<SettlementFoodModuleProto>(
                        Mafi.Base.Ids.Buildings.SettlementFoodModuleT2)
                   .Value;

    foodModule.SetPrivateProperty("BuffersCount", 2);
    foodModuleT2.SetPrivateProperty("BuffersCount", 3);

    // The current capacity is read before it is written, so the scaling builds on the prototype's
    // existing value. Running this step a second time would compound the multiplier.
    Quantity foodModuleCapacity = foodModule.GetPrivateProperty<Quantity>("CapacityPerBuffer");
    foodModule.SetPrivateProperty("CapacityPerBuffer",
                                  foodModuleCapacity.Value * multiplier.Quantity());

    Quantity foodModuleT2Capacity = foodModuleT2.GetPrivateProperty<Quantity>("CapacityPerBuffer");
    foodModuleT2.SetPrivateProperty("CapacityPerBuffer",
                                    foodModuleT2Capacity.Value * multiplier.Quantity());
  }

  /// <summary>
  /// Only acts when the bool setting is on. It then gives every storage prototype the largest
  /// possible transfer amount per single tick, which leaves the limit no practical effect.
  /// </summary>
  private static void removeThroughputLimitFromStorages(ProtoRegistrator registrator) {
    bool doIt = ModSettingsDb.Instance
                             .GetInnerSettingValue<ModSettingBool>(
                                 Ids.Settings.RemoveStorageThroughputLimit)
                             .Value;

    if (!doIt) {
      return;
    }

    ProtosDb                     db          = registrator.PrototypesDb;
    // Copies the prototypes into a list first, so the loop works on a fixed snapshot while each
    // entry is changed.
    Lyst<StorageBaseProto>       allStorages = db.All<StorageBaseProto>().ToLyst();
    foreach (var storageBase in allStorages) {
      storageBase.SetField("TransferLimit", Quantity.MaxValue);
      storageBase.SetField("TransferLimitDuration", 1.Ticks());
    }
  }

  /// <summary>
  /// Only acts when the setting is on. It then marks every product prototype as storable, including
  /// products that were not storable before.
  /// </summary>
  private static void setAllProductsStorableIsTrue(ProtoRegistrator registrator) {
    bool doIt = ModSettingsDb.Instance
                             .GetInnerSettingValue<ModSettingBool>(
                                 Ids.Settings.AllowAllProductStorage)
                             .Value;

    if (!doIt) {
      return;
    }

    var products = registrator.PrototypesDb.All<ProductProto>().ToLyst();

    foreach (var product in products) {
      product.SetPrivateProperty("IsStorable", true);
    }
  }

  /// <summary>
  /// Multiplies every input and output quantity of each waste dump recipe by the setting's
  /// multiplier. For example, an input of 6 with multiplier 2 becomes 12. Because the recipe also
  /// holds filtered views and a quantity GCD built from the old entries, all of these are rebuilt
  /// from the new arrays.
  /// </summary>
  private static void adjustLiquidDumpRecipes(ProtoRegistrator registrator) {
    int multiplier = ModSettingsDb.Instance
                                  .GetInnerSettingValue<ModSettingDropdown>(
                                      Ids.Settings.LiquidDumpRecipeMultiplier)
                                  .AsInt();
    MachineProto wasteDump = registrator.PrototypesDb.Get<MachineProto>(Mafi.Base.Ids.Machines.WasteDump)
                                       .Value;

    foreach (var recipe in wasteDump.Recipes) {
      // Builds new RecipeInput objects with only the quantity scaled. Ports, product and UI
      // visibility are carried over unchanged.
      ImmutableArray<RecipeInput> inputs =
          recipe.AllInputs.Select(input => new RecipeInput(input.Ports,
                                               input.Product,
                                               input.Quantity * multiplier,
                                               input.HideInUi))
                .ToImmutableArray();

      ImmutableArray<RecipeOutput> outputs =
          recipe.AllOutputs.Select(output => new RecipeOutput(output.Ports,
                                               output.Product,
                                               output.Quantity * multiplier,
                                               output.TriggerAtStart,
                                               output.HideInUi))
                .ToImmutableArray();

      // The filtered collections below must be replaced together with AllInputs and AllOutputs.
      // Otherwise the UI views and the start/end output lists would still hold the old, unscaled
      // entries.
      recipe.SetPrivateProperty("AllInputs", inputs);
      recipe.SetPrivateProperty("AllOutputs", outputs);
      recipe.SetPrivateProperty(
          "AllUserVisibleInputs",
          inputs.Filter(input => !input.HideInUi));
      recipe.SetPrivateProperty(
          "AllUserVisibleOutputs",
          outputs.Filter(x => !x.HideInUi));
      recipe.SetPrivateProperty(
          "OutputsAtEnd",
          outputs.Filter(x => !x.TriggerAtStart));
      recipe.SetPrivateProperty(
          "OutputsAtStart",
          outputs.Filter(x => x.TriggerAtStart));

      // Computes the GCD over all scaled quantities. For example, inputs 12 and 18 give 6. An
      // empty recipe falls back to 1.
      ImmutableArray<RecipeProduct> products =
          inputs.As<RecipeProduct>().Concat(outputs.As<RecipeProduct>());
      int gcd = products.IsEmpty ? 1 : MafiMath.Gcd(products.Select(x => x.Quantity.Value));
      // A result that is not positive is rejected with an exception naming the recipe, so such a
      // value is never stored.
      if (gcd <= 0) {
        throw new InvalidOperationException($"Invalid QuantitiesGcd '{gcd}' for recipe {recipe.Id}.");
      }

      recipe.SetPrivateProperty("QuantitiesGcd", gcd);
    }
  }

  private static void adjustStackerThroughput(ProtoRegistrator registrator) {
    // Removes the base stacker prototype and throws if it is missing. This frees its id so the
    // replacement built below can be registered under the same id.
    Proto protoToRemove = registrator.PrototypesDb.RemoveOrThrow(Mafi.Base.Ids.Transports.Stacker);

    // Marks layout tiles that have no surface prototype.
    Predicate<LayoutTile> predicate = x => x.TileSurfaceProto.IsNone;
    // Each token maps a layout symbol to a height span relative to the tile height. For example,
    // at height 5 "(0A" spans 3 to 5 and "(0C" spans 1 to 5. At height 2 "10A" spans 10 to 12, ten
    // units higher, while "(0G" always covers 0 up to the height.
    CustomLayoutToken[] customTokens = {
      new CustomLayoutToken(
          "(0A",
          (pp, height) => new LayoutTokenSpec(height - 2, height)),
      new CustomLayoutToken(
          "(0B",
          (pp, height) => new LayoutTokenSpec(height -3, height)),
      new CustomLayoutToken(
          "(0C",
          (pp, height) => new LayoutTokenSpec(height - 4, height)),
      new CustomLayoutToken(
          "(0D",
          (pp, height) => new LayoutTokenSpec(height - 5, height)),
      new CustomLayoutToken(
          "(0E",
          (pp, height) => new LayoutTokenSpec(height - 6, height)),
      new CustomLayoutToken(
          "(0G",
          (pp, height) => new LayoutTokenSpec(0, height)),
      new CustomLayoutToken(
          "10A",
          (pp, height) => new LayoutTokenSpec(height+10 - 2, height+10)),
      new CustomLayoutToken(
          "10B",
          (pp, height) => new LayoutTokenSpec(height+10 - 3, height+10)),
      new CustomLayoutToken(
          "(0X",
          (pp, height) =>
              new LayoutTokenSpec(0, height, LayoutTileConstraint.None, null, -4, 4)),
    };
    EntityLayoutParams
        layoutParams =
            new EntityLayoutParams(predicate, customTokens, false, null, null, null, null, 2);
    // Loops the waste particles in the color of the dumped material. The color comes from the
    // terrain material of the recipe's first input product, or is empty when that product has no
    // dumpable form.
    var                              particles = new Lyst<ParticlesParams> {
      ParticlesParams.Loop("WasteParticles", false, null, recipe => recipe.AllInputs.First.Product.DumpableProduct.ValueOrNull?.TerrainMaterial.Value.Graphics.ParticleColor.Rgba ?? ColorRgba.Empty)
    };
    // Puts the stacker into both the loose transports toolbar category and the terraforming
    // category.
    ImmutableArray<ToolbarEntryData> toolbarCategoriesProtos = registrator.GetCategoriesProtos(Mafi.Base.Ids.ToolbarCategories.Transports_Loose, IdsCore.ToolbarCategories.Terraforming);
    var                              visualizedLayers        = LayoutEntityProto.VisualizedLayers.Empty;
    var protosDb               = registrator.PrototypesDb;
    var id                     = Mafi.Base.Ids.Transports.Stacker;
    var strings                = Proto.CreateStr(Mafi.Base.Ids.Transports.Stacker,
                                                 "Stacker",
                                                 "Dumps material from connected conveyor belts directly on the terrain.");
    // Parses the five layout rows using the custom tokens above. It throws if any row cannot be
    // parsed.
    var entityLayout = registrator.LayoutParser.ParseLayoutOrThrow(layoutParams, "                        (1G(1G                                             ", "   [2][2][2]      (3A(2G(2X(3X(4B(5A                                       ", "A~>[2][2][2](3A(3A(4B(4G(5X(5X(6D(6B(7A(7A(8A(8A(9B(9A10B10A11B11A12B12A12A", "   [2][2][2]      (3A(2G(2X(3X(4B(5A                                       ", "                        (1G(1G                                             ");
    var                        costs      = Mafi.Base.Costs.Buildings.Stacker.MapToEntityCosts(registrator);
    var electricityConsumption            = Mafi.ElectricityExtensions.Kw(40);
    var tilesThick1                       = Mafi.ThicknessTilesIExtensions.TilesThick(1);
    var tilesThick2                       = Mafi.ThicknessTilesIExtensions.TilesThick(2);
    // Builds the replacement prototype with the original id, strings, base stacker costs, 40 kW
    // electricity and the base stacker prefab and icon. The prefab is offset by -10.5 on the first
    // axis.
    var proto                             = new StackerProto(id,
                                      strings,
                                      entityLayout,
                                      costs,
                                      electricityConsumption,
                                      tilesThick1,
                                      new RelTile3i(22, 0, 11),
                                      Mafi.DurationExtensions.Seconds(1),
                                      Mafi.DurationExtensions.Ticks(1),
                                      new StackerProto.Gfx("Assets/Base/Transports/Stacker/Stacker.prefab",
                                                  new RelTile3f(-Mafi.FloatExtensions.ToFix32(10.5),
                                                      0,
                                                      0),
                                                  "Assets/Unity/Generated/Icons/LayoutEntity/Stacker.png",
                                                  particles.ToImmutableArray(),
                                                  ImmutableArray<EmissionParams>.Empty,
                                                  Option<string>.None,
                                                  ColorRgba.Empty, false,
                                                  false, visualizedLayers, toolbarCategoriesProtos),
                                      tilesThick2, (IEnumerable<Tag>) null);
    // Registers the new prototype with a large toolbar icon, taking the place of the prototype
    // removed at the start of this method.
    protosDb.Add<Proto>(proto.AddParam(ToolbarIconSizeParam.LARGE), false);
  }
}
