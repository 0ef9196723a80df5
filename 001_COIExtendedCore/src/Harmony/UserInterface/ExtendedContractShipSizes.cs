/*
 * Three patches in the ContractsTabPatch category extend contract ship sizes from 2–8 modules to
 * include 10 and 12. The constructor postfix resets any ship size outside the extended set to 4.
 * The dropdown prefix swaps the exact options 2, 4, 6, 8 for the extended list. The
 * ContractsManager prefix takes over trade estimates for 10 and 12 modules and leaves other sizes
 * to the game: it reads per-product module capacities through reflection, doubles them, splits the
 * modules between import and export, asks the manager for stats, and appends the result to the
 * manager's private estimates cache.
 */
using System.Linq;
using System;
using System.Reflection;
using HarmonyLib;
using Mafi;
using Mafi.Collections;
using Mafi.Core.Products;
using Mafi.Core.World.Contracts;
using Mafi.Core;
using Mafi.Core.Economy;
using Mafi.Unity;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Trading;

namespace COIExtended.Core.Harmony.UserInterface {
    /// <summary>
    /// Harmony matches the constructor overload by exactly these five parameter types.
    /// </summary>
    [HarmonyPatch(typeof(Mafi.Unity.Ui.Trading.ContractsTab), MethodType.Constructor, new System.Type[]
    {
        typeof(Mafi.Unity.Ui.UiContext),
        typeof(Mafi.Core.World.Contracts.ContractsManager),
        typeof(Mafi.Core.Economy.SourceProductsAnalyzer),
        typeof(Mafi.Unity.Ui.MessagesWindow.Controller),
        typeof(Mafi.Unity.Ui.World.WorldMapWindow.Controller)
    })]
    [HarmonyPatchCategory("ContractsTabPatch")]
    public static class ContractsTabConstructorPatch
    {
        [HarmonyPostfix]
        public static void ConstructorPostfix(ref int ___m_shipSize)
        {
            // Runs after the constructor has set m_shipSize; a value such as 3 or 14 is replaced
            // by 4, while 10 and 12 are kept.
            if (!new[] { 2, 4, 6, 8, 10, 12 }.Contains(___m_shipSize))
            {
                ___m_shipSize = 4;
            }
        }
    }

    // General patch for the Dropdown component to support any Dropdown<int> containing our cargo sizes
    [HarmonyPatch(typeof(Mafi.Unity.UiToolkit.Library.Dropdown<int>), "SetOptions", new System.Type[] { typeof(int[]) })]
    [HarmonyPatchCategory("ContractsTabPatch")]
    public static class DropdownSetOptionsPatch
    {
        // The patch is on the shared Dropdown<int> type, so any int dropdown given exactly these
        // four values in this order gets the extended list; other option arrays pass through
        // untouched.
        [HarmonyPrefix]
        public static void SetOptionsPrefix(ref int[] options)
        {
            // Check if this is the vanilla cargo size dropdown with options [2, 4, 6, 8]
            if (options != null && options.Length == 4 &&
                options.SequenceEqual(new int[] { 2, 4, 6, 8 }))
            {
                // Replace with extended options including 10 and 12
                options = new int[] { 2, 4, 6, 8, 10, 12 };
            }
        }
    }

    [HarmonyPatch(typeof(ContractsManager), "GetTradeEstimateForShipSize")]
    [HarmonyPatchCategory("ContractsTabPatch")]
    public static class ContractsManager_GetTradeEstimateForShipSize_Patch
    {
        /// <summary>
        /// Returning true lets the game's method run; returning false skips it, so the out values
        /// and cache entry made here are what the caller gets.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(ContractsManager __instance, ContractProto contract, int modulesCount, 
            out Quantity maxToImport, out Quantity maxToExport)
        {
            // C# requires the outs to be set on every path; on the pass-through path the original
            // method then assigns them.
            maxToImport = Quantity.Zero;
            maxToExport = Quantity.Zero;

            // Only 10 and 12 are handled here, because the game computes 2–8 itself.
            if (modulesCount != 10 && modulesCount != 12)
            {
                return true;
            }

            // Fallback of 500 per module, kept when the lookup below fails or has no entry for a
            // product type.
            Quantity importModuleCapacity = 500.Quantity();
            Quantity exportModuleCapacity = 500.Quantity();

            try
            {
                var managerType = typeof(ContractsManager);
                var capacitiesField = managerType.GetField("m_modulesCapacities", BindingFlags.Instance | BindingFlags.NonPublic);
                if (capacitiesField != null)
                {
                    var modulesCapacities = capacitiesField.GetValue(__instance);
                    if (modulesCapacities != null)
                    {
                        // Looks up TryGetValue(ProductType, out TValue), with TValue taken as the
                        // second generic argument of the field's declared type; MakeByRefType
                        // matches the out parameter, and Invoke writes the found value back into
                        // args[1].
                        var tryGetValue = modulesCapacities.GetType().GetMethod("TryGetValue", new Type[] { typeof(ProductType), capacitiesField.FieldType.GetGenericArguments()[1].MakeByRefType() });
                        if (tryGetValue != null)
                        {
                            var args = new object[] { contract.ProductToBuy.Type, null };
                            // The pattern only accepts a Quantity, so a value of any other type
                            // keeps the fallback.
                            if ((bool)tryGetValue.Invoke(modulesCapacities, args) && args[1] is Quantity importCapacity)
                            {
                                importModuleCapacity = importCapacity;
                            }

                            args = new object[] { contract.ProductToPayWith.Type, null };
                            if ((bool)tryGetValue.Invoke(modulesCapacities, args) && args[1] is Quantity exportCapacity)
                            {
                                exportModuleCapacity = exportCapacity;
                            }
                        }
                    }
                }
            }
            catch { }

            // Both capacities are doubled, for example the 500 fallback becomes 1000 per module.
            Percent factor = 200.Percent();
            importModuleCapacity = importModuleCapacity.ScaledBy(factor);
            exportModuleCapacity = exportModuleCapacity.ScaledBy(factor);

            ComputeEstimate(__instance, contract, modulesCount, importModuleCapacity, exportModuleCapacity, out maxToImport, out maxToExport);

            TryInsertIntoCache(__instance, contract, modulesCount, maxToImport, maxToExport);

            return false;
        }

        /// <summary>
        /// Each outer pass spends one module on export and computes the import that one export
        /// module pays for (perExportModule × toBuy ÷ QuantityToPayWith). It places that import in
        /// spare capacity first and opens new import modules while modules remain; import still
        /// unplaced when modules run out is dropped. Example: 10 modules, 1000 per module each way,
        /// toBuy 50, QuantityToPayWith 100 gives 500 import per pass. Passes alternate between
        /// opening a module and filling its spare half, so the seventh pass finds nothing left. The
        /// result is 3 import and 7 export modules.
        /// </summary>
        private static void ComputeEstimate(ContractsManager instance, ContractProto contract, int modulesCount, 
            Quantity perImportModule, Quantity perExportModule, out Quantity maxToImport, out Quantity maxToExport)
        {
            int modulesLeft = modulesCount;
            Quantity spareImportCapacity = Quantity.Zero;
            int importModules = 0;
            while (modulesLeft > 0)
            {
                modulesLeft--;
                Quantity toBuy = instance.GetToBuy(contract);
                Quantity importLeft = new Quantity(perExportModule.Value * toBuy.Value / contract.QuantityToPayWith.Value);
                // Ends once this pass's import is placed, or when there is neither spare capacity
                // nor a module left to open.
                while (importLeft.IsPositive && (spareImportCapacity.IsPositive || modulesLeft > 0))
                {
                    if (spareImportCapacity.IsPositive)
                    {
                        Quantity placedInSpare = importLeft.Min(spareImportCapacity);
                        spareImportCapacity -= placedInSpare;
                        importLeft -= placedInSpare;
                    }
                    else
                    {
                        importModules++;
                        modulesLeft--;
                        Quantity placedInNewModule = perImportModule.Min(importLeft);
                        importLeft -= placedInNewModule;
                        spareImportCapacity += perImportModule - placedInNewModule;
                    }
                }
            }

            Quantity importCapacity = importModules * perImportModule;
            Quantity exportCapacity = ((modulesCount - importModules) * perExportModule);

            // GetContractStatsForCapacities receives maxToExport before maxToImport.
            instance.GetContractStatsForCapacities(contract, importCapacity, exportCapacity, out maxToExport, out maxToImport);
        }

        /// <summary>
        /// Appends the estimate to the manager's private cache so later lookups can find it. Each
        /// reflection step returns quietly when its target is missing, and any exception is
        /// swallowed, so a failed insert only means the estimate is not cached. Each call appends a
        /// new entry; no existing entry for the same module count is looked for or replaced.
        /// </summary>
        private static void TryInsertIntoCache(ContractsManager instance, ContractProto contract, int modulesCount, 
            Quantity maxToImport, Quantity maxToExport)
        {
            try
            {
                // Use reflection to access m_contractsEstimatesCache and the nested ContractEstimateData type
                var managerType = typeof(ContractsManager);
                var cacheField = managerType.GetField("m_contractsEstimatesCache", BindingFlags.Instance | BindingFlags.NonPublic);
                if (cacheField == null) return;

                var cacheObj = cacheField.GetValue(instance);
                if (cacheObj == null) return;

                // Get the dictionary type (Dict<ContractProto, Lyst<ContractEstimateData>>)
                var dictType = cacheObj.GetType();
                // GetMethod by name alone throws when several public overloads share the name; the
                // catch below absorbs that.
                var tryGetValueMethod = dictType.GetMethod("TryGetValue", BindingFlags.Instance | BindingFlags.Public);
                if (tryGetValueMethod == null) return;

                // Get the ContractEstimateData nested type from ContractsManager
                var ceType = managerType.GetNestedType("ContractEstimateData", BindingFlags.NonPublic);
                if (ceType == null) return;

                object estimateList = null;
                var args = new object[] { contract, null };
                bool got = (bool)tryGetValueMethod.Invoke(cacheObj, args);
                if (got && args[1] != null)
                {
                    estimateList = args[1];
                }
                else
                {
                    // The new list is added to the dictionary before it is filled, and because the
                    // dictionary holds the same list object, the append further down still lands
                    // in the cache.
                    var listType = typeof(Lyst<>).MakeGenericType(ceType);
                    estimateList = Activator.CreateInstance(listType);
                    // Add to cache
                    var addMethod = dictType.GetMethod("Add", BindingFlags.Instance | BindingFlags.Public);
                    var addArgs = new object[] { contract, estimateList };
                    addMethod?.Invoke(cacheObj, addArgs);
                }

                // Create new ContractEstimateData instance (note the explicit ctor)
                var ceInstance = Activator.CreateInstance(ceType, new object[] { modulesCount, maxToImport, maxToExport });

                // Invoke Add on the Lyst instance
                if (estimateList != null)
                {
                    // The entry is built through the nested type's constructor taking module
                    // count, import and export.
                    var listAddMethod = estimateList.GetType().GetMethod("Add", BindingFlags.Instance | BindingFlags.Public);
                    listAddMethod?.Invoke(estimateList, new object[] { ceInstance });
                }
            }
            catch
            {
                // fail silently
            }
        }
    }
}
