using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Maintenance;
using Mafi.Core.Products;

namespace COIExtended.Core.Harmony.Entities
{
    /// <summary>
    /// Registry for custom config handlers for entity settings.
    /// Allows registration of methods to store and apply entity-specific configuration values.
    /// </summary>
    public static class EntityConfigHandlerRegistry
    {
        /// <summary>
        /// Delegate for storing a setting value to EntityConfigData.
        /// </summary>
        public delegate void StoreSettingDelegate(IEntity entity, EntityConfigData data, string settingKey);

        /// <summary>
        /// Delegate for applying a setting value from EntityConfigData to an entity.
        /// </summary>
        public delegate void ApplySettingDelegate(IEntity entity, EntityConfigData data, string settingKey);

        // Registered handlers: key = setting key (e.g., "OverclockRate"), value = (store, apply) delegates
        private static readonly ConcurrentDictionary<string, (StoreSettingDelegate Store, ApplySettingDelegate Apply)> s_handlers;
        
        // Cache for fast key lookups to avoid string concatenation in hot paths
        private static readonly ConcurrentDictionary<string, string> s_keyCache;
        
        // Static constructor to initialize the registry cleanly
        static EntityConfigHandlerRegistry()
        {
            // Both dictionaries must exist before InitializeDefaultHandlers, because
            // RegisterHandler writes to s_handlers.
            s_handlers = new ConcurrentDictionary<string, (StoreSettingDelegate Store, ApplySettingDelegate Apply)>();
            s_keyCache = new ConcurrentDictionary<string, string>();
            InitializeDefaultHandlers();
        }

        /// <summary>
        /// Automatically initialize common Machine handlers required for overclocking persistence.
        /// </summary>
        private static void InitializeDefaultHandlers()
        {
            // Both delegates skip non-Machine entities and log their own exceptions, so a failure
            // never reaches the caller.
            RegisterHandler("OverclockRate",
                store: (entity, data, key) => {
                    if (!(entity is Machine machine)) {
                        Log.Debug($"[EntityConfigRegistry] Skipped storing {key} for entity {entity.Prototype.Id}: not a Machine.");
                        return;
                    }
                    try {
                        Percent rate = COIExtended.Core.Factory.Overclocking.OverclockManager.GetOverclockRate(machine);
                        data.SetPercent(key, rate);
                        Log.Debug($"[EntityConfigRegistry] Stored setting {key} with value {rate} for entity {entity.Prototype.Id}.");
                    } catch (Exception ex) {
                        Log.Error($"[EntityConfigRegistry] Failed to store {key} for entity {entity.Prototype.Id}: {ex.Message}");
                    }
                },
                apply: (entity, data, key) => {
                    if (!(entity is Machine machine)) {
                        Log.Debug($"[EntityConfigRegistry] Skipped applying {key} to entity {entity.Prototype.Id}: not a Machine.");
                        return;
                    }
                    try {
                        Percent? rate = data.GetPercent(key);
                        // A missing key leaves the machine's current overclock rate unchanged.
                        if (!rate.HasValue) {
                            Log.Debug($"[EntityConfigRegistry] No {key} found in EntityConfigData for entity {machine.Prototype.Id}.");
                            return;
                        }
                        // TrySetOverclockRate can refuse the value; a refusal is logged as a
                        // warning and nothing is set.
                        if (COIExtended.Core.Factory.Overclocking.OverclockManager.TrySetOverclockRate(machine, rate.Value, out var msg)) {
                            Log.Debug($"[EntityConfigRegistry] {msg}");
                        } else {
                            Log.Warning($"[EntityConfigRegistry] Failed to apply setting {key} with value {rate.Value} to entity {machine.Prototype.Id}: {msg}");
                        }
                    } catch (Exception ex) {
                        Log.Error($"[EntityConfigRegistry] Failed to apply {key} to entity {entity.Prototype.Id}: {ex.Message}");
                    }
                }
            );
        }

        /// <summary>
        /// Registers a custom handler for a specific setting key.
        /// </summary>
        /// <param name="settingKey">The unique identifier for the setting (e.g., "OverclockRate").</param>
        /// <param name="store">Delegate to store the setting value to EntityConfigData.</param>
        /// <param name="apply">Delegate to apply the setting value from EntityConfigData to an entity.</param>
        /// <exception cref="ArgumentException">Thrown if settingKey is null or empty.</exception>
        /// <exception cref="ArgumentNullException">Thrown if store or apply is null.</exception>
        /// <remarks>
        /// This method is thread-safe. If the same settingKey is registered multiple times,
        /// the last registration wins.
        /// </remarks>
        public static void RegisterHandler(string settingKey, StoreSettingDelegate store, ApplySettingDelegate apply)
        {
            // Keys that are only whitespace are rejected as well.
            if (string.IsNullOrWhiteSpace(settingKey))
                throw new ArgumentException("Setting key cannot be null or empty.", nameof(settingKey));
            if (store == null)
                throw new ArgumentNullException(nameof(store));
            if (apply == null)
                throw new ArgumentNullException(nameof(apply));

            // This check only selects the log message. The write itself is AddOrUpdate, so the
            // last registration wins either way.
            bool existed = s_handlers.ContainsKey(settingKey);
            
            s_handlers.AddOrUpdate(
                settingKey,
                (store, apply),
                (key, existing) => (store, apply)); // Override if exists

            if (existed)
            {
                Log.Warning($"[EntityConfigRegistry] Setting key {settingKey} was replaced with new handler.");
            }
            else
            {
                Log.Info($"[EntityConfigRegistry] Registered handler for setting {settingKey}.");
            }
        }

        /// <summary>
        /// Unregisters a handler for a specific setting key.
        /// </summary>
        /// <param name="settingKey">The setting key to unregister.</param>
        /// <returns>True if handler was found and removed; false otherwise.</returns>
        public static bool UnregisterHandler(string settingKey)
        {
            // An empty key returns false instead of throwing, unlike RegisterHandler.
            if (string.IsNullOrWhiteSpace(settingKey))
                return false;

            bool removed = s_handlers.TryRemove(settingKey, out var _);
            if (removed)
            {
                Log.Info($"[EntityConfigRegistry] Unregistered handler for setting {settingKey}.");
                
                // Clean up cache entries ending with this setting key
                var keysToRemove = new List<string>();
                foreach (var cachedKey in s_keyCache.Keys)
                {
                    // Cache keys have the form prefix|settingKey, so a suffix match finds the
                    // entries for every prefix.
                    if (cachedKey.EndsWith("|" + settingKey)) 
                        keysToRemove.Add(cachedKey);
                }
                foreach (var cachedKey in keysToRemove)
                {
                    s_keyCache.TryRemove(cachedKey, out var _);
                }
            }
            return removed;
        }

        /// <summary>
        /// Gets all registered setting keys.
        /// </summary>
        /// <returns>Read-only collection of registered setting keys.</returns>
        public static IEnumerable<string> GetRegisteredKeys()
        {
            // Returns a copy, so later registrations don't change a sequence the caller is already
            // reading.
            return s_handlers.Keys.ToArray();
        }

        /// <summary>
        /// Checks if a handler is registered for a specific setting key.
        /// </summary>
        /// <param name="settingKey">The setting key to check.</param>
        /// <returns>True if handler is registered; false otherwise.</returns>
        public static bool IsHandlerRegistered(string settingKey)
        {
            return !string.IsNullOrWhiteSpace(settingKey) && s_handlers.ContainsKey(settingKey);
        }

        /// <summary>
        /// Constructs the full EntityConfigData key using the given prefix and setting key.
        /// </summary>
        /// <param name="prefix">The EntityConfigData prefix (e.g., "COIExtended").</param>
        /// <param name="settingKey">The setting key (e.g., "OverclockRate").</param>
        /// <returns>The full key as stored in EntityConfigData (e.g., "COIExtended.OverclockRate").</returns>
        /// <remarks>
        /// The result is cached to avoid repeated string concatenations in hot paths.
        /// </remarks>
        private static string GetFullKey(string prefix, string settingKey)
        {
            // Cache key: combination of prefix and settingKey
            string cacheKey = prefix + "|" + settingKey;
            
            // The cache is keyed with "|", but the value it returns uses ".". ("COIExtended",
            // "OverclockRate") is cached under "COIExtended|OverclockRate" and resolves to
            // "COIExtended.OverclockRate".
            return s_keyCache.GetOrAdd(cacheKey, _ => prefix + "." + settingKey);
        }

        /// <summary>
        /// Stores all registered settings for an entity to EntityConfigData.
        /// </summary>
        /// <param name="entity">The entity whose settings should be stored.</param>
        /// <param name="data">The EntityConfigData to store settings into.</param>
        /// <param name="prefix">Prefix for setting keys (e.g., "COIExtended" for "COIExtended.OverclockRate").</param>
        public static void StoreSettings(IEntity entity, EntityConfigData data, string prefix)
        {
            if (entity == null)
            {
                Log.Warning("[EntityConfigRegistry] Cannot store settings: entity is null.");
                return;
            }

            if (data == null)
            {
                Log.Warning("[EntityConfigRegistry] Cannot store settings: data is null.");
                return;
            }

            if (string.IsNullOrWhiteSpace(prefix))
            {
                Log.Warning("[EntityConfigRegistry] Cannot store settings: prefix is null or empty.");
                return;
            }

            // Create snapshot for thread-safe enumeration
            var handlersSnapshot = s_handlers.ToArray();

            // The snapshot is taken before the loop, so handlers added or removed during the loop
            // don't affect this pass.
            foreach (var kvp in handlersSnapshot)
            {
                // Each handler is isolated, so one failing setting does not stop the rest from
                // being stored.
                try
                {
                    var fullKey = GetFullKey(prefix, kvp.Key);
                    kvp.Value.Store(entity, data, fullKey);
                }
                catch (Exception ex)
                {
                    Log.Error($"[EntityConfigRegistry] Failed to store setting {kvp.Key} for entity {entity.Prototype.Id}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Applies all registered settings from EntityConfigData to an entity.
        /// </summary>
        /// <param name="entity">The entity to apply settings to.</param>
        /// <param name="data">The EntityConfigData to read settings from.</param>
        /// <param name="prefix">Prefix for setting keys (e.g., "COIExtended" for "COIExtended.OverclockRate").</param>
        public static void ApplySettings(IEntity entity, EntityConfigData data, string prefix)
        {
            if (entity == null)
            {
                Log.Warning("[EntityConfigRegistry] Cannot apply settings: entity is null.");
                return;
            }

            if (data == null)
            {
                Log.Warning("[EntityConfigRegistry] Cannot apply settings: data is null.");
                return;
            }

            if (string.IsNullOrWhiteSpace(prefix))
            {
                Log.Warning("[EntityConfigRegistry] Cannot apply settings: prefix is null or empty.");
                return;
            }

            // Create snapshot for thread-safe enumeration
            var handlersSnapshot = s_handlers.ToArray();

            foreach (var kvp in handlersSnapshot)
            {
                // Each handler is isolated, so one failing setting does not stop the rest from
                // being applied.
                try
                {
                    var fullKey = GetFullKey(prefix, kvp.Key);
                    kvp.Value.Apply(entity, data, fullKey);
                }
                catch (Exception ex)
                {
                    Log.Error($"[EntityConfigRegistry] Failed to apply setting {kvp.Key} to entity {entity.Prototype.Id}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Clears all registered handlers and caches. Use with caution.
        /// </summary>
        public static void ClearAllHandlers()
        {
            // This also removes the built-in OverclockRate handler. The static constructor does
            // not run again, so that handler stays gone until something registers it again.
            s_handlers.Clear();
            s_keyCache.Clear();
            Log.Warning("[EntityConfigRegistry] All handlers have been cleared.");
        }
    }
}
