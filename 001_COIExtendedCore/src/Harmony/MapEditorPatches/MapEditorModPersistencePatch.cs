/*
 * Keeps one mod, the one whose assembly is named "COIExtended.Core", loaded when the Map Editor
 * switches maps or resizes. PrepareModInjection stores that mod in s_modsToInject and preloads its
 * asset bundles once, but only if IsModdedMapEditorActive was already set true. The prefixes on
 * loadMap and resizeMapAndRestart then read the editor's private state through reflection and
 * restart it with Main.LoadMapEditor and the stored mod list. They return false to skip the
 * original, and on any missing piece they log and return true so the original runs. Before each
 * restart they set s_reloadingEditor, so the next Dispose postfix clears only that flag, while any
 * other Dispose clears the modded flag and the stored mods.
 */
using Mafi;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Mods;
using Mafi.Core.Terrain.Generation;
using Mafi.Unity;
using Mafi.Unity.MapEditor;
using HarmonyLib;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace COIExtended.Core.Harmony.MapEditorPatches
{
    /// <summary>
    /// Ensures mods stay loaded when switching between maps in the Map Editor.
    /// 
    /// Relies on MapLoadConfig's MapToLoad property and its m_mapsToLoad / m_mapsToLoadPaths fields.
    /// </summary>
    [HarmonyPatch]
    [HarmonyPatchCategory("MapEditorModPersistence")]
    public static class MapEditorModPersistencePatch
    {
        /// <summary>
        /// Null means nothing is prepared, and both prefixes then pass through to the original;
        /// once set, it holds exactly one mod.
        /// </summary>
        private static ImmutableArray<LoadedModData>? s_modsToInject;
        /// <summary>
        /// Gates every step of this class; the public setter is the only way it becomes true, and
        /// the Dispose postfix turns it false on an editor close that no prefix caused.
        /// </summary>
        public static bool IsModdedMapEditorActive { get; set; } = false;
        /// <summary>
        /// Only ever set true here and never cleared, so asset bundles are registered and loaded at
        /// most once, even across several editor sessions.
        /// </summary>
        private static bool s_assetsLoaded = false;
        /// <summary>Set by a prefix before it reloads the editor; the Dispose of the editor it replaces clears it.</summary>
        private static bool s_reloadingEditor = false;

        /// <summary>
        /// Returns early without touching s_modsToInject when the flag is off, and the not-found
        /// branch also leaves any earlier value in place.
        /// </summary>
        public static void PrepareModInjection(IMain main)
        {
            // Prepare the mod list for injection into Map Editor
            if (!IsModdedMapEditorActive) return;

            // Matching uses the assembly's simple name, which needs a ModType value;
            // FirstOrDefault yields null when no mod matches.
            Mafi.Core.Mods.LoadedModData selfMod = main.LoadedMods.FirstOrDefault(
                m => m.ModType.HasValue && m.ModType.Value.Assembly.GetName().Name == "COIExtended.Core");

            if (selfMod != null && selfMod.ModType.HasValue)
            {
                // Only this one mod goes into the array, so a reload through the prefixes carries
                // no other loaded mod.
                s_modsToInject = ImmutableArray.Create(selfMod);
                // Bundles are loaded here rather than at reload time, so icons and prefabs already
                // exist when the editor restarts with this mod.
                ForceLoadAssetsForMods(main, s_modsToInject.Value);
                Log.Info($"[MapEditorModPersistence] Prepared COIExtended.Core for injection");
            }
            else
            {
                Log.Warning("[MapEditorModPersistence] Could not find COIExtended.Core mod to inject");
            }
        }

        /// <summary>
        /// Prefix patch for MapLoadConfig.loadMap to inject mods when loading a different map.
        /// </summary>
        [HarmonyPrefix]
        [HarmonyPatch(typeof(MapEditor.MapLoadConfig), "loadMap")]
        public static bool PrefixLoadMap(
            MapEditor.MapLoadConfig __instance,
            Mafi.Unity.MapEditor.MapEditor ___m_editor,
            Mafi.Collections.Lyst<string> ___m_mapsToLoad,
            Mafi.Collections.Lyst<string> ___m_mapsToLoadPaths)
        {
            // Any exception inside lands in the catch, which returns true so the game's own
            // loadMap still runs.
            try
            {
                // Outside a modded session, or before PrepareModInjection found the mod, the
                // original loadMap runs unchanged.
                if (!IsModdedMapEditorActive || !s_modsToInject.HasValue)
                {
                    return true;
                }

                // Check if m_editor is valid
                if (___m_editor == null)
                {
                    Log.Error("[MapEditorModPersistence] m_editor is null");
                    return true;
                }

                // Use reflection to access m_toolbarConfig safely
                FieldInfo toolbarConfigField = AccessTools.Field(typeof(MapEditor), "m_toolbarConfig");
                // The null-conditional makes a missing field give null, which then takes the same
                // error path as a null value.
                object toolbarConfig = toolbarConfigField?.GetValue(___m_editor);
                if (toolbarConfig == null)
                {
                    Log.Error("[MapEditorModPersistence] m_toolbarConfig is null");
                    return true;
                }

                // Use reflection to access HasUnsavedChanges field
                FieldInfo hasUnsavedChangesField = AccessTools.Field(toolbarConfig.GetType(), "HasUnsavedChanges");
                if (hasUnsavedChangesField == null)
                {
                    Log.Error("[MapEditorModPersistence] HasUnsavedChanges field not found");
                    return true;
                }

                // The unboxing cast throws if the field is not a bool, and the catch below then
                // falls back to the original.
                bool hasUnsavedChanges = (bool)hasUnsavedChangesField.GetValue(toolbarConfig);

                // Use reflection to access IgnoreUnsavedChanges property
                PropertyInfo ignoreUnsavedChangesProp = AccessTools.Property(typeof(MapEditor.MapLoadConfig), "IgnoreUnsavedChanges");
                if (ignoreUnsavedChangesProp == null)
                {
                    Log.Error("[MapEditorModPersistence] IgnoreUnsavedChanges property not found");
                    return true;
                }

                bool ignoreUnsavedChanges = (bool)ignoreUnsavedChangesProp.GetValue(__instance);

                // With unsaved changes that have not been marked as ignorable, the original method
                // handles the load, so its own unsaved-changes handling stays in effect.
                if (hasUnsavedChanges && !ignoreUnsavedChanges)
                {
                    Log.Info("[MapEditorModPersistence] Unsaved changes detected, letting original handle");
                    return true;
                }

                // Use reflection to access MapToLoad property
                PropertyInfo mapToLoadProp = AccessTools.Property(typeof(MapEditor.MapLoadConfig), "MapToLoad");
                if (mapToLoadProp == null)
                {
                    Log.Error("[MapEditorModPersistence] MapToLoad property not found");
                    return true;
                }

                // The "as" cast gives null for a non-string value, which the empty check below
                // also catches.
                string mapToLoad = mapToLoadProp.GetValue(__instance) as string;
                if (string.IsNullOrEmpty(mapToLoad))
                {
                    Log.Error("[MapEditorModPersistence] MapToLoad is null or empty");
                    return true;
                }

                // Find the corresponding path in the lists
                if (___m_mapsToLoad == null || ___m_mapsToLoadPaths == null)
                {
                    Log.Error("[MapEditorModPersistence] Maps lists are null");
                    return true;
                }

                // m_mapsToLoad and m_mapsToLoadPaths are read as parallel lists: if MapToLoad is
                // the second entry, index is 1 and the path is m_mapsToLoadPaths[1]; IndexOf gives
                // -1 when the name is absent.
                int index = ___m_mapsToLoad.IndexOf(mapToLoad);
                // The upper bound guards against the path list being shorter than the name list.
                if (index < 0 || index >= ___m_mapsToLoadPaths.Count)
                {
                    Log.Error($"[MapEditorModPersistence] Invalid map index: {index}");
                    return true;
                }

                string mapPath = ___m_mapsToLoadPaths[index];

                // Ensure path is valid
                if (string.IsNullOrEmpty(mapPath))
                {
                    Log.Error("[MapEditorModPersistence] Map path is null or empty");
                    return true;
                }

                // Access the main instance via reflection
                FieldInfo mainField = AccessTools.Field(typeof(MapEditor), "m_main");
                if (mainField == null)
                {
                    Log.Error("[MapEditorModPersistence] m_main field not found");
                    return true;
                }

                Mafi.Unity.Main app = mainField.GetValue(___m_editor) as Mafi.Unity.Main;
                if (app == null)
                {
                    Log.Error("[MapEditorModPersistence] m_main is null");
                    return true;
                }

                Log.Info($"[MapEditorModPersistence] Loading map '{mapPath}' with COIExtended.Core");
                // Set before the reload so the Dispose postfix keeps IsModdedMapEditorActive and
                // s_modsToInject instead of treating the switch as a close.
                s_reloadingEditor = true;
                // This loads the map from its file path together with the injected mod, and
                // returning false keeps the original from loading it a second time.
                app.LoadMapEditor(mapPath, s_modsToInject.Value);
                return false;
            }
            catch (Exception ex)
            {
                // Message and stack trace are logged, then true lets the original load proceed.
                Log.Error($"[MapEditorModPersistence] Unhandled error: {ex.Message}");
                Log.Error($"[MapEditorModPersistence] Stack: {ex.StackTrace}");
                return true;
            }
        }

        /// <summary>
        /// Prefix patch for resizeMapAndRestart to preserve mods.
        /// </summary>
        [HarmonyPrefix]
        [HarmonyPatch(typeof(MapEditor.MapSizeConfig), "resizeMapAndRestart")]
        public static bool PrefixResizeMapAndRestart(
            MapEditor.MapSizeConfig __instance,
            Mafi.Unity.MapEditor.MapEditor ___m_editor)
        {
            try
            {
                // Same gate as the load prefix: without a prepared mod the original resize runs.
                if (!IsModdedMapEditorActive || !s_modsToInject.HasValue)
                {
                    return true;
                }

                // Check if m_editor is valid
                if (___m_editor == null)
                {
                    Log.Error("[MapEditorModPersistence] m_editor is null in resizeMapAndRestart");
                    return true;
                }

                // Use reflection to access MapSize property
                PropertyInfo mapSizeProp = AccessTools.Property(typeof(MapEditor.MapSizeConfig), "MapSize");
                if (mapSizeProp == null)
                {
                    Log.Error("[MapEditorModPersistence] MapSize property not found");
                    return true;
                }

                // Unboxing cast; a wrong type throws and reaches the catch.
                RelTile2i mapSize = (RelTile2i)mapSizeProp.GetValue(__instance);

                // Access m_map field via reflection
                FieldInfo mapField = AccessTools.Field(typeof(MapEditor), "m_map");
                if (mapField == null)
                {
                    Log.Error("[MapEditorModPersistence] m_map field not found");
                    return true;
                }

                WorldRegionMap map = mapField.GetValue(___m_editor) as WorldRegionMap;
                if (map == null)
                {
                    Log.Error("[MapEditorModPersistence] m_map is null");
                    return true;
                }

                // Nothing to do if the size is zero or unchanged
                if (mapSize.IsZero || mapSize == map.Size)
                {
                    // A zero or unchanged size does nothing at all, and false also skips the
                    // original, so no restart happens.
                    return false;
                }

                // Use reflection to access TranslateAllMapFeaturesBy
                PropertyInfo translateProp = AccessTools.Property(typeof(MapEditor.MapSizeConfig), "TranslateAllMapFeaturesBy");
                if (translateProp == null)
                {
                    Log.Error("[MapEditorModPersistence] TranslateAllMapFeaturesBy property not found");
                    return true;
                }

                // Translation shifts all map features before the resize; zero means no shift.
                RelTile2i translate = (RelTile2i)translateProp.GetValue(__instance);

                // Apply translation if needed (call private method via reflection)
                if (!translate.IsZero)
                {
                    // If the private method is missing, the shift is silently skipped while the
                    // resize still goes on.
                    MethodInfo applyTranslationMethod = AccessTools.Method(typeof(MapEditor), "applyTranslation");
                    if (applyTranslationMethod != null)
                    {
                        // The 2D tile offset is extended with Z = 0, so for example a translate of
                        // (10, -5) becomes the 3D offset (10, -5, 0) taken at the tile corner.
                        RelTile3f offset = translate.ExtendZ(0).CornerRelTile3f;
                        applyTranslationMethod.Invoke(___m_editor, new object[] { offset });
                    }
                }

                // Clear caches (call private method via reflection)
                MethodInfo clearCacheMethod = AccessTools.Method(typeof(MapEditor), "clearAllFeaturesCaches");
                // Cache clearing is optional; a missing method is skipped without an error.
                clearCacheMethod?.Invoke(___m_editor, null);

                // From here on the map object already has the new size, so any later return true
                // hands an already resized map to the original method.
                map.SetMapSize(mapSize);

                // Use reflection to access m_mapPublishConfig
                FieldInfo publishConfigField = AccessTools.Field(typeof(MapEditor), "m_mapPublishConfig");
                if (publishConfigField == null)
                {
                    Log.Error("[MapEditorModPersistence] m_mapPublishConfig field not found");
                    return true;
                }

                object publishConfig = publishConfigField.GetValue(___m_editor);
                if (publishConfig == null)
                {
                    Log.Error("[MapEditorModPersistence] m_mapPublishConfig is null");
                    return true;
                }

                // Use reflection to access MapFileName property
                PropertyInfo mapFileNameProp = AccessTools.Property(publishConfig.GetType(), "MapFileName");
                if (mapFileNameProp == null)
                {
                    Log.Error("[MapEditorModPersistence] MapFileName property not found");
                    return true;
                }

                // May be null; it is passed into the new config unchanged.
                string mapFileName = mapFileNameProp.GetValue(publishConfig) as string;

                // Access preview and additional data via reflection
                FieldInfo previewField = AccessTools.Field(typeof(MapEditor), "m_previewData");
                FieldInfo additionalField = AccessTools.Field(typeof(MapEditor), "m_additionalData");
                
                if (previewField == null || additionalField == null)
                {
                    Log.Error("[MapEditorModPersistence] Preview/Additional data fields not found");
                    return true;
                }

                // Both "as" casts give null on a type mismatch, and those nulls are passed on to
                // LoadMapEditor as they are.
                WorldRegionMapPreviewData previewData = previewField.GetValue(___m_editor) as WorldRegionMapPreviewData;
                WorldRegionMapAdditionalData additionalData = additionalField.GetValue(___m_editor) as WorldRegionMapAdditionalData;

                // Access the main instance via reflection
                FieldInfo mainField = AccessTools.Field(typeof(MapEditor), "m_main");
                if (mainField == null)
                {
                    Log.Error("[MapEditorModPersistence] m_main field not found");
                    return true;
                }

                Mafi.Unity.Main app = mainField.GetValue(___m_editor) as Mafi.Unity.Main;
                if (app == null)
                {
                    Log.Error("[MapEditorModPersistence] m_main is null");
                    return true;
                }

                // Marking the map as unsaved reflects that the resized map exists only in memory
                // and differs from the file named by MapFileName.
                var mapEditorConfig = new MapEditorConfig()
                {
                    MapFileName = mapFileName,
                    IsLoadedMapUnsaved = true
                };

                Log.Info("[MapEditorModPersistence] Resizing map and restarting editor with COIExtended.Core");
                // Set before the restart for the same reason as in the load prefix.
                s_reloadingEditor = true;
                // This overload restarts with the in-memory map and its preview and additional
                // data instead of reading a file.
                app.LoadMapEditor(mapEditorConfig, map, previewData, additionalData, s_modsToInject.Value);
                return false;
            }
            catch (Exception ex)
            {
                // Logged, then true lets the original resize run.
                Log.Error($"[MapEditorModPersistence] Unhandled error in resizeMapAndRestart: {ex.Message}");
                Log.Error($"[MapEditorModPersistence] Stack: {ex.StackTrace}");
                return true;
            }
        }

        /// <summary>
        /// Clears the state when the editor closes, so a later session that is not modded does not
        /// inject this mod. The editor a prefix's reload replaces keeps it.
        /// </summary>
        [HarmonyPostfix]
        [HarmonyPatch(typeof(Mafi.Unity.MapEditor.MapEditor), "Dispose")]
        public static void ResetTrackingOnDispose()
        {
            // The postfix gets no instance, so it cannot tell editors apart: the first Dispose
            // after a prefix reload only consumes the flag.
            if (s_reloadingEditor)
                s_reloadingEditor = false;
            else if (IsModdedMapEditorActive)
            {
                Log.Info("[MapEditorModPersistence] Map Editor closed - resetting mod tracking");
                IsModdedMapEditorActive = false;
                // s_assetsLoaded is left set, so a later session does not load the same bundles
                // again.
                s_modsToInject = null;
            }
        }

        /// <summary>
        /// Forces asset bundles from the provided mods to be loaded in the singleton AssetsDb.
        /// This ensures icons/prefabs exist even if MapMod is the only mod loaded in the editor.
        /// </summary>
        private static void ForceLoadAssetsForMods(IMain mainInterface, ImmutableArray<LoadedModData> modsToInject)
        {
            // Once assets have loaded, later calls return at once.
            if (s_assetsLoaded)
            {
                return;
            }

            // The "as" cast yields null for any IMain that is not Main, which ends the preload
            // with a warning.
            Main app = mainInterface as Main;
            if (app == null)
            {
                Log.Warning("[MapEditorModPersistence] Cannot force-load assets: IMain is not Mafi.Unity.Main");
                return;
            }

            // The core mod is found by its ModType being CoreMod, and its bundle directory is
            // passed as the second argument when registering each mod's bundles.
            LoadedModData coreMod = app.LoadedMods.FirstOrDefault(m => m.ModType == typeof(CoreMod));
            string coreBundlesDir = coreMod?.Manifest.GetAssetBundlesDirPath();
            // Without the core bundle path nothing is registered, and s_assetsLoaded stays false,
            // so a later call can try again.
            if (string.IsNullOrEmpty(coreBundlesDir))
            {
                Log.Warning("[MapEditorModPersistence] Core bundles path missing; skipping asset preload.");
                return;
            }

            foreach (LoadedModData mod in modsToInject)
            {
                string modBundlesDir = mod.Manifest.GetAssetBundlesDirPath();
                // Mods with no asset bundle directory are skipped.
                if (modBundlesDir == null)
                {
                    continue;
                }

                Option<IEnumerator> registerEnumerator = app.AssetsDb.RegisterAssetBundlesIn(modBundlesDir, coreBundlesDir);
                if (registerEnumerator.HasValue)
                {
                    IEnumerator preloadEnumerator = registerEnumerator.Value;
                    // Draining every step finishes registration before LoadAllRegisteredAssets
                    // runs.
                    while (preloadEnumerator.MoveNext())
                    {
                        // registration for map editor is done synchronously
                    }
                }
            }

            // Runs only after every mod's bundles are registered, and the once flag is set only on
            // reaching this point.
            app.AssetsDb.Call("LoadAllRegisteredAssets");
            s_assetsLoaded = true;
            Log.Info("[MapEditorModPersistence] Forced mod assets loaded for Map Editor");
        }
    }
}
