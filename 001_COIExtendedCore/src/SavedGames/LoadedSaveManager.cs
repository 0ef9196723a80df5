/*
 * Brings a loaded save in line with the prototypes the mod now registers. All work runs from the
 * constructor. It first sets the nearby-housing unity bonus of the blank settlement decoration and
 * unlocks protos owned by already completed research nodes. It then adds food types and categories
 * missing from each settlement, and finally asks the loaded map state manager to create custom
 * mines and natural gas resources and to clean orphaned mine protos. Each of the three map steps
 * is wrapped so that a failure is logged and the next step still runs.
 */
using System;
using System.Linq;
using Mafi;
using Mafi.Base;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Mods;
using Mafi.Core.Population;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.UnlockingTree;
using Mafi.Core.Vehicles;
using Mafi.Core.World;
using UnityEngine;

namespace COIExtended.Core.SavedGames;

public class LoadedSaveManager
{
    private readonly ProtosDb m_protosDb;
    private readonly UnlockedProtosDb m_unlockedProtosDb;
    private readonly SettlementsManager m_settlementManager;
    private readonly ResearchManager m_researchManager;
    private readonly WorldMapManager m_worldMapManager;
    private readonly LoadedMapStateManager m_loadedMapStateManager;

    /// <summary>
    /// Empty until the first LoadConfig call; once set, it is never replaced.
    /// </summary>
    private Option<ModSettingsConfig> m_loadedSettings;

    public LoadedSaveManager(ProtosDb protosDb, UnlockedProtosDb unlockedProtosDb, SettlementsManager settlementManager, ResearchManager researchManager, WorldMapManager worldMapManager, LoadedMapStateManager loadedMapStateManager)
    {
        m_protosDb = protosDb;
        m_unlockedProtosDb = unlockedProtosDb;
        m_settlementManager = settlementManager;
        m_researchManager = researchManager;
        m_worldMapManager = worldMapManager;
        m_loadedMapStateManager = loadedMapStateManager;
        // The repairs run inside the constructor, so every dependency field must be assigned
        // before this call.
        onLoadedGameStart();
    }

    /// <summary>
    /// The bonus, unlock and food steps have no catch at this level; the food step only catches per
    /// settlement. So an exception from them leaves the constructor, and the steps after it do not
    /// run.
    /// </summary>
    private void onLoadedGameStart()
    {
        enableUnityBonusForSettlementBlank();
        unlockRecipesForUnlockedNodes();
        updateFoodDemandsForNewFoods();
        
        ensureCustomMinesExist();
        
        // Ensure natural gas resources exist as entities in the ground
        ensureNaturalGasResourcesExist();
        
        cleanOrphanedMines();
    }
    
    /// <summary>
    /// Exceptions from the cleanup are logged with message and stack trace and then swallowed, the
    /// same pattern the mine and gas steps use, so construction continues.
    /// </summary>
    private void cleanOrphanedMines()
    {
        try
        {
            m_loadedMapStateManager.CleanupOrphanedMineProtos();
        }
        catch (Exception exception)
        {
            Log.Error("[LoadedSaveManager] Failed to clean orphaned mines: " + exception.Message);
            Log.Error("[LoadedSaveManager] Stack trace: " + exception.StackTrace);
        }
    }
    
    private void ensureCustomMinesExist()
    {
        try
        {
            m_loadedMapStateManager.EnsureCustomMinesExist();
        }
        catch (Exception exception)
        {
            Log.Error("[LoadedSaveManager] Failed to ensure custom mines exist: " + exception.Message);
            Log.Error("[LoadedSaveManager] Stack trace: " + exception.StackTrace);
        }
    }
    
    private void ensureNaturalGasResourcesExist()
    {
        try
        {
            m_loadedMapStateManager.EnsureNaturalGasResourcesExist();
        }
        catch (Exception exception)
        {
            Log.Error("[LoadedSaveManager] Failed to ensure natural gas resources exist: " + exception.Message);
            Log.Error("[LoadedSaveManager] Stack trace: " + exception.StackTrace);
        }
    }
    
    /// <summary>
    /// Each food added to a settlement is entered both in the product-keyed dictionary and in its
    /// category's food list, so the two stay consistent.
    /// </summary>
    private void updateFoodDemandsForNewFoods()
    {
        Log.Info("[LoadedSaveManager] Checking for new food types to add to settlements...");
        
        // Get all food protos from database
        Lyst<FoodProto> allFoodProtos = m_protosDb.All<FoodProto>().ToLyst();
        
        // With no foods in the database there is nothing to compare, so the method stops before
        // touching any settlement.
        if (allFoodProtos.Count == 0)
        {
            Log.Warning("[LoadedSaveManager] No food protos found in database!");
            return;
        }
        
        Log.Info($"[LoadedSaveManager] Found {allFoodProtos.Count} food protos in database");
        
        int addedCount = 0;
        int addedCategoryCount = 0;
        
        // Enumerate settlements
        Lyst<Settlement> settlements = m_settlementManager.Settlements.ToLyst();
        if (settlements.Count == 0)
        {
            Log.Info("[LoadedSaveManager] No settlements found (probably new game)");
            return;
        }
        
        Log.Info($"[LoadedSaveManager] Found {settlements.Count} settlement(s) to check");
        
        // For each settlement, get its food data
        foreach (Settlement settlement in settlements)
        {
            try
            {               
                // Access food data using reflection
                var foodTypesMap = ReflectionExtensions.GetPrivateField<Dict<ProductProto, Settlement.FoodData>>(settlement, "m_foodTypesMap");
                var foodCategories = ReflectionExtensions.GetPrivateField<ImmutableArray<Settlement.FoodCategoryData>>(settlement, "m_foodCategories");
                
                // A null result from either read skips only this settlement.
                if (foodTypesMap == null || foodCategories == null)
                {
                    Log.Warning("[LoadedSaveManager] Could not access food data for settlement");
                    continue;
                }
                
                Log.Info($"[LoadedSaveManager] Settlement has {foodTypesMap.Count} foods in {foodCategories.Length} categories");
                
                // Group foods by category
                Lyst<IGrouping<FoodCategoryProto, FoodProto>> foodsByCategory = allFoodProtos
                    .GroupBy(f => f.FoodCategory)
                    .ToLyst();
                
                foreach (var categoryGroup in foodsByCategory)
                {
                    FoodCategoryProto category = categoryGroup.Key;
                    Lyst<FoodProto> foodsInCategory = categoryGroup.ToLyst();
                    
                    // Find existing category data
                    var existingCategory = foodCategories.FirstOrDefault(c => c.Prototype == category);
                    
                    if (existingCategory == null)
                    {
                        // Category doesn't exist, create it with all foods
                        Log.Info($"[LoadedSaveManager] Creating new category '{category.Id}' with {foodsInCategory.Count} foods");
                        
                        // Example: if the database has three foods in a category the settlement
                        // lacks, one category is created from all three, addedCategoryCount rises
                        // by 1 and addedCount rises by 3.
                        var newCategory = new Settlement.FoodCategoryData(category, foodsInCategory);
                        
                        // Add to categories array
                        var newCategories = foodCategories.Add(newCategory);
                        // ImmutableArray.Add returns a new array and leaves the field unchanged,
                        // so the new array must be stored back into the settlement.
                        ReflectionExtensions.SetPrivateField<ImmutableArray<Settlement.FoodCategoryData>>(settlement, "m_foodCategories", newCategories);
                        // The local copy is refreshed too, so later category groups in this loop
                        // search the extended array.
                        foodCategories = newCategories;
                        
                        addedCategoryCount++;
                        
                        // Add all foods to map
                        foreach (var foodData in newCategory.FoodTypes)
                        {
                            // Dictionary Add throws if the product key is already present. Such an
                            // exception lands in the settlement-level catch and skips the rest of
                            // that settlement's categories.
                            foodTypesMap.Add(foodData.Prototype.Product, foodData);
                            addedCount++;
                            Log.Info($"[LoadedSaveManager]   Added '{foodData.Prototype.Product.Strings.Name}' (new category)");
                        }
                    }
                    else
                    {
                        // Category exists, check for missing foods
                        foreach (FoodProto foodProto in foodsInCategory)
                        {
                            // Whether a food is present is judged by its product key in the map,
                            // not by the category's food list.
                            if (!foodTypesMap.ContainsKey(foodProto.Product))
                            {
                                Log.Info($"[LoadedSaveManager] Adding missing food '{foodProto.Id}' to existing category '{category.Id}'");
                                
                                // Create new food data
                                try
                                {
                                    // The new food data is tied to the existing category object.
                                    // That category's FoodTypes array is then rebuilt with the
                                    // food appended and written back by reflection, because the
                                    // array is immutable.
                                    var newFoodData = new Settlement.FoodData(foodProto, existingCategory);
                                    
                                    // Add to map
                                    foodTypesMap.Add(foodProto.Product, newFoodData);
                                    
                                    // Add to existing category's food types
                                    var updatedFoodTypes = existingCategory.FoodTypes.ToLyst();
                                    updatedFoodTypes.Add(newFoodData);
                                    
                                    // Update the immutable array in the category wrapper using reflection
                                    ReflectionExtensions.SetPrivateField<ImmutableArray<Settlement.FoodData>>(existingCategory, "FoodTypes", updatedFoodTypes.ToImmutableArray());
                                    
                                    addedCount++;
                                    Log.Info($"[LoadedSaveManager]   Added '{foodProto.Product.Strings.Name}' (existing category)");
                                }
                                catch (Exception foodEx)
                                {
                                    // A failure for one food is logged and only that food is
                                    // skipped; the remaining missing foods of the category are
                                    // still tried.
                                    Log.Error($"[LoadedSaveManager]   Failed to add food '{foodProto.Id}': {foodEx.Message}");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("[LoadedSaveManager] Failed to update settlement food data: " + ex.Message);
                Log.Error("[LoadedSaveManager] Stack trace: " + ex.StackTrace);
            }
        }
        
        if (addedCount > 0 || addedCategoryCount > 0)
        {
            Log.Info($"[LoadedSaveManager] Successfully added {addedCount} new food types and {addedCategoryCount} new categories");
        }
        else
        {
            Log.Info("[LoadedSaveManager] All food types are already registered");
        }
    }
    
    /// <summary>
    /// Walks every completed research node and unlocks any proto listed by its ProtoUnlock units
    /// that is still locked, so protos added to an already-finished node become available in this
    /// save.
    /// </summary>
    private void unlockRecipesForUnlockedNodes()
    {
        Log.Info("[LoadedSaveManager] Checking for new unlocks in already-researched nodes...");
        
        int unlockedCount = 0;
        
        // Go through all researched nodes
        foreach (ResearchNode? researchedNode in m_researchManager.ResearchedNodes)
        {
            // Check all units in this node
            foreach (var unit in researchedNode.Units)
            {
                // Check if this is a ProtoUnlock unit
                if (unit is ProtoUnlock protoUnlock)
                {
                    // Check each proto it unlocks
                    foreach (var proto in protoUnlock.UnlockedProtos)
                    {
                        // If the proto is still locked, unlock it
                        if (proto is Proto actualProto && actualProto.IsLocked)
                        {
                            m_unlockedProtosDb.Unlock(actualProto);
                            unlockedCount++;
                            Log.Info($"[LoadedSaveManager] Unlocked proto '{actualProto.Id}' from researched node '{researchedNode.Proto.Id}'");
                        }
                    }
                    
                    // Check if this is a RecipeUnlock that unlocks a machine
                    if (unit is RecipeUnlock recipeUnlock && recipeUnlock.EnsureMachineIsUnlocked)
                    {
                        var machineProto = recipeUnlock.MachineProto;
                        
                        // If the machine is still locked, unlock it
                        if (machineProto.IsLocked)
                        {
                            m_unlockedProtosDb.Unlock(machineProto);
                            unlockedCount++;
                            Log.Info($"[LoadedSaveManager] Unlocked machine '{recipeUnlock.MachineProto.Id}' from researched node '{researchedNode.Proto.Id}'");
                        }
                    }
                }
            }
        }
        
        if (unlockedCount > 0)
        {
            Log.Info($"[LoadedSaveManager] Successfully unlocked {unlockedCount} new items from already-researched nodes.");
        }
        else
        {
            Log.Info("[LoadedSaveManager] No new items needed unlocking from researched nodes.");
        }
    }

    /// <summary>
    /// Acts only when the base Housing3 research is unlocked and available. It then makes the blank
    /// settlement decoration give 1 unity point to nearby housing.
    /// </summary>
    private void enableUnityBonusForSettlementBlank()
    {
        var maybeHousing3 = m_protosDb.Get(Mafi.Base.Ids.Research.Housing3);
        if (maybeHousing3.IsNone)
        {
            Log.Warning($"[LoadedSaveManager] Couldn't find settlement decorations prototype.");
            return;
        }
        
        var isSettlementDecorationsUnlocked = maybeHousing3.Value.IsUnlockedAndAvailable;
        
        if (!isSettlementDecorationsUnlocked) return;
        
        // Get the settlement blank prototype
        var maybeSettlementBlank = m_protosDb.Get<SettlementDecorationModuleProto>(Ids.Decorations.SettlementBlank);
        if (maybeSettlementBlank.IsNone)
        {
            Log.Warning($"[LoadedSaveManager] Couldn't find settlement blank prototype.");
            return;
        }
        
        // The property is written through reflection, and only when it differs from 1, so repeated
        // loads leave an already set value alone.
        if (maybeSettlementBlank.Value.UpointsBonusToNearbyHousing != 1.Upoints())
        {
            maybeSettlementBlank.Value.SetPrivateProperty(nameof(maybeSettlementBlank.Value.UpointsBonusToNearbyHousing), 1.Upoints());
        }
    }

    /// <summary>
    /// The first config passed in is kept; any later call logs a warning and changes nothing.
    /// </summary>
    public void LoadConfig(ModSettingsConfig fromConfig)
    {
        if (m_loadedSettings.HasValue)
        {
            Log.Warning("[LoadedSaveManager] Tried to load settings, but they were already loaded!");
            return;
        }
        
        m_loadedSettings = Option<ModSettingsConfig>.Some(fromConfig);
    }
}
