/*
 * Keeps the mod's user settings as IModSetting entries keyed by name, and carries them through
 * saved games. The constructor makes the new object the shared Instance. It then registers a fixed
 * set of ModProperty defaults, and each one is written both to a static default table and to the
 * object's own current table. Callers read entries through the typed getters, replace them with
 * UpdateSetting and reset them with RestoreDefaults. Saving writes a version, a count and one
 * record per setting, each tagged with its type name. Loading reads these back through a switch on
 * that name, publishes the object as Instance again, and after the load fills in any default names
 * the save lacked.
 */
using System;
using System.Collections.Generic;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Serialization;
namespace COIExtended.Core.UserSettings;

public sealed class ModSettingsDb {
	// Singleton instance
	private static ModSettingsDb s_instance;
    /// <summary>
    /// Reading Instance before any object exists constructs one. The constructor's own assignment
    /// already stores that object, so the ??= stores the same one again. Assigning null throws
    /// ArgumentNullException. Every new ModSettingsDb takes over the slot, and DeserializeData and
    /// UpdateFromLoadedSettings also reassign it.
    /// </summary>
    public static ModSettingsDb Instance { get => s_instance ??= new ModSettingsDb(); private set => s_instance = value ?? throw new ArgumentNullException(nameof(value)); }
    /// <summary>
    /// Holds the first int read from a save by DeserializeData; an object that was never loaded
    /// keeps the int default of 0.
    /// </summary>
    public int LoadedSaveVersion { get; private set; }
    public bool IsInitialized { get; private set; }
    /// <summary>
    /// This table is static, so every ModSettingsDb shares one default table. Each object's
    /// InitializeDb writes the same names again, replacing earlier entries key by key.
    /// </summary>
    private static readonly Dict<string, IModSetting> m_defaultSettings = new Dict<string, IModSetting>();
    public Dict<string, IModSetting> DefaultSettings { get => m_defaultSettings; }
    /// <summary>
    /// The per-object table of live settings, keyed by each setting's Name; SerializeData writes
    /// exactly this table.
    /// </summary>
    private Dict<string, IModSetting> m_modSettings;
    public Dict<string, IModSetting> CurrentSettings { get => m_modSettings; }
    /// <summary>
    /// Written as the first int of every save by SerializeData. It is static and not readonly, so
    /// whatever value it holds at save time is what gets recorded.
    /// </summary>
    public static int CURRENT_SAVE_VERSION = 120;

    public ModSettingsDb() {
        Instance = this;
        // This table must exist before InitializeDb runs, because CreateSetting calls ContainsKey
        // on it for every registration.
        m_modSettings = new Dict<string, IModSetting>();
        InitializeDb();
    }

    /// <summary>
    /// Both this attribute and the RegisterInitAfterLoad call in DeserializeData point at this
    /// method. That call names it by the string "onSavedGameLoad", so renaming the method means
    /// changing that string as well.
    /// </summary>
    [InitAfterLoad(InitPriority.LastPriority)]
    private void onSavedGameLoad() {
        // This check only logs. Execution continues into the default fill, so a load that produced
        // no entries ends up holding every default setting.
        if (m_modSettings.IsEmpty || m_modSettings == null) {
            Log.Info("[ModSettingsDb] onSavedGameLoad has null m_modSettings or empty!"); 
        }
        UpdateFromLoadedSettings(m_modSettings);
    }
    
    /// <summary>
    /// Each ModProperty wraps one inner setting (bool, float, int or dropdown) together with a
    /// category and a changeDuringGame flag. A dropdown's defaultValue is a zero-based index into
    /// its options, not a value. For example, LiquidDumpRecipeMultiplier's 2 selects "3x
    /// (default)", MoltenChannelT1Throughput's 1 selects "300 (default)", and
    /// FlatConveyorBeltT2Throughput's 5 selects "200 (default)". Float and int settings carry their
    /// own limits, for example BaseTrainCapacityMultiplier starts at 2.5 within 0.25 to 10.
    /// </summary>
    public void InitializeDb() {
        // This guard makes a second call on the same object do nothing. Without it, CreateSetting
        // would throw on the first name already present in m_modSettings.
        if (IsInitialized) return;
        
        // Logistics
        // INNER=BOOL
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingBool(
                    settingName: Ids.Settings.AllowAllProductStorage,
                    description: "This setting allows all products to be stored in a compatible storage.",
                    defaultValue: false
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );
        
        // INNER=BOOL
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingBool(
                    settingName: Ids.Settings.RemoveStorageThroughputLimit,
                    description: "Removes storage throughput limitations.",
                    defaultValue: true
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );
        
        // Gameplay
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.LiquidDumpRecipeMultiplier,
                    description: "Applies a multiplier to the throughput of all recipes attached to liquid dump.",
                    defaultValue: 2,
                    options: new string[] { "1x", "2x", "3x (default)", "4x", "5x" }
                ),
                settingsCategory: "Gameplay",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FoodMarketCapacityMultiplier,
                    description: "Applies a multiplier to the capacity of all food market modules.",
                    defaultValue: 2,
                    options: new string[] { "1x", "2x", "3x (default)", "4x", "5x" }
                ),
                settingsCategory: "Gameplay",
                changeDuringGame: true
            )
        );
        
        // Trains
        // INNER=FLOAT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingFloat(
                    settingName: Ids.Settings.BaseTrainCapacityMultiplier,
                    description: "Applies a multiplier to the base capacity of all trains and related modules.",
                    defaultValue: 2.5f,
                    minValue: 0.25f,
                    maxValue: 10f
                ),
                settingsCategory: "Trains",
                changeDuringGame: true
            )
        );

        // INNER=BOOL
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingBool(
                    settingName: Ids.Settings.ReduceTrainBuildDurationTime,
                    description: "Reduce the time it takes to build trains.",
                    defaultValue: true
                ),
                settingsCategory: "Trains",
                changeDuringGame: true
            )
        );

        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.MoltenChannelT1Throughput,
                    description: "Sets the throughput limit of Molten Channel (T1) to this value.",
                    defaultValue: 1,
                    options: new string[] { "600", "300 (default)", "200", "150", "120", "100", "60", "50", "40", "30" }
                ),
                settingsCategory: "Throughput (Molten)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.MoltenChannelT2Throughput,
                    description: "Sets the throughput limit of Molten Channel (T2) to this value.",
                    defaultValue: 0,
                    options: new string[] { "600 (default)", "300", "200", "150", "120", "100", "60", "50", "40", "30" }
                ),
                settingsCategory: "Throughput (Molten)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FlatConveyorBeltT1Throughput,
                    description: "Sets the throughput limit of Flat Conveyor Belt (T1) to this value.",
                    defaultValue: 6,
                    options: new string[] { "600", "300", "200", "150", "120", "100", "60 (default)", "50", "40", "30" }
                ),
                settingsCategory: "Throughput (Flat)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FlatConveyorBeltT2Throughput,
                    description: "Sets the throughput limit of Flat Conveyor Belt (T2) to this value.",
                    defaultValue: 5,
                    options: new string[] { "1200", "600", "400", "300", "240", "200 (default)", "150", "120", "100", "80", "60" }
                ),
                settingsCategory: "Throughput (Flat)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FlatConveyorBeltT3Throughput,
                    description: "Sets the throughput limit of Flat Conveyor Belt (T3) to this value.",
                    defaultValue: 3,
                    options: new string[] { "1800", "900", "600", "450 (default)", "360", "300", "225", "200", "180", "150", "120", "100", "90" }
                ),
                settingsCategory: "Throughput (Flat)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FlatConveyorBeltT4Throughput,
                    description: "Sets the throughput limit of Flat Conveyor Belt (T4) to this value.",
                    defaultValue: 1,
                    options: new string[] { "1800", "900 (default)", "600", "450", "360", "300", "225", "200", "180", "150", "120", "100", "90" }
                ),
                settingsCategory: "Throughput (Flat)",
                changeDuringGame: true
            )
        );

        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.LooseConveyorBeltT1Throughput,
                    description: "Sets the throughput limit of Loose Conveyor Belt (T1) to this value.",
                    defaultValue: 6,
                    options: new string[] { "600", "300", "200", "150", "120", "100", "60 (default)", "50", "40", "30" }
                ),
                settingsCategory: "Throughput (Loose)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.LooseConveyorBeltT2Throughput,
                    description: "Sets the throughput limit of Loose Conveyor Belt (T2) to this value.",
                    defaultValue: 5,
                    options: new string[] { "1200", "600", "400", "300", "240", "200 (default)", "150", "120", "100", "80", "60" }
                ),
                settingsCategory: "Throughput (Loose)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.LooseConveyorBeltT3Throughput,
                    description: "Sets the throughput limit of Loose Conveyor Belt (T3) to this value.",
                    defaultValue: 3,
                    options: new string[] { "1800", "900", "600", "450 (default)", "360", "300", "225", "200", "180", "150", "120", "100", "90" }
                ),
                settingsCategory: "Throughput (Loose)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.LooseConveyorBeltT4Throughput,
                    description: "Sets the throughput limit of Loose Conveyor Belt (T4) to this value.",
                    defaultValue: 1,
                    options: new string[] { "1800", "900 (default)", "600", "450", "360", "300", "225", "200", "180", "150", "120", "100", "90" }
                ),
                settingsCategory: "Throughput (Loose)",
                changeDuringGame: true
            )
        );

        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FluidTransportT1Throughput,
                    description: "Sets the throughput limit of Fluid Transport (T1) to this value.",
                    defaultValue: 6,
                    options: new string[] { "600", "300", "200", "150", "120", "100", "60 (default)", "50", "40", "30" }
                ),
                settingsCategory: "Throughput (Fluid)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FluidTransportT2Throughput,
                    description: "Sets the throughput limit of Fluid Transport (T2) to this value.",
                    defaultValue: 5,
                    options: new string[] { "1200", "600", "400", "300", "240", "200 (default)", "150", "120", "100", "80", "60" }
                ),
                settingsCategory: "Throughput (Fluid)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FluidTransportT3Throughput,
                    description: "Sets the throughput limit of Fluid Transport (T3) to this value.",
                    defaultValue: 3,
                    options: new string[] { "1800", "900", "600", "450 (default)", "360", "300", "225", "200", "180", "150", "120", "100", "90" }
                ),
                settingsCategory: "Throughput (Fluid)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.FluidTransportT4Throughput,
                    description: "Sets the throughput limit of Fluid Transport (T4) to this value.",
                    defaultValue: 1,
                    options: new string[] { "1800", "900 (default)", "600", "450", "360", "300", "225", "200", "180", "150", "120", "100", "90" }
                ),
                settingsCategory: "Throughput (Fluid)",
                changeDuringGame: true
            )
        );
        
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.TransportMaintenanceMultiplier,
                    description: "Applies a multiplier to the base maintenance cost of all applicable transports (flat, loose, pipe, molten).  NOTE: This setting is multiplicative with the base ~50% reduction that COIExtended applies by default.",
                    defaultValue: 0,
                    options: new string[] { "1x (default)", "2x", "3x", "4x", "5x", "6x", "7x", "8x", "9x", "10x" }
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );
        
        // INNER=FLOAT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingFloat(
                    settingName: Ids.Settings.TransportElectricityMultiplier,
                    description: "Applies a multiplier to the base electricity cost of all applicable transports (flat, loose, pipe, molten).  NOTE: This setting is multiplicative with the base ~50% reduction that COIExtended applies by default.",
                    defaultValue: 1.0f,
                    minValue: 0.1f,
                    maxValue: 10f
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );

        // INNER=FLOAT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingFloat(
                    settingName: Ids.Settings.TransportConstructionMultiplier,
                    description: "Applies a multiplier to the base construction cost of all applicable transports (flat, loose, pipe, molten).",
                    defaultValue: 1.0f,
                    minValue: 0.1f,
                    maxValue: 10f
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );
        
        // INNER=INT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingInt(
                    settingName: Ids.Settings.ShipyardCargoCapacityQuantity,
                    description: "Allows you to change the number of products that can be stored in the Shipyard before it is considered full.",
                    defaultValue: 400,
                    minValue: Quantity.MinValue.Value,
                    maxValue: Quantity.MaxValue.Value
                ),
                settingsCategory: "Gameplay",
                changeDuringGame: true
            )
        );
        
        // INNER=FLOAT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingFloat(
                    settingName: Ids.Settings.AddedTrainWagonCapacityMultiplier,
                    description: "Applies an additive multiplier to the base capacity of all train wagons.",
                    defaultValue: 0f,
                    minValue: 0f,
                    maxValue: 10f
                ),
                settingsCategory: "Trains",
                changeDuringGame: true
            )
        );
        
        // INNER=FLOAT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingFloat(
                    settingName: Ids.Settings.AddedTrainStationCapacityMultiplier,
                    description: "Applies an additive multiplier to the base capacity of all train station modules.",
                    defaultValue: 0f,
                    minValue: 0f,
                    maxValue: 10f
                ),
                settingsCategory: "Trains",
                changeDuringGame: true
            )
        );
        
        // INNER=FLOAT
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingFloat(
                    settingName: Ids.Settings.AddedTrainStationThroughputMultiplier,
                    description: "All train station throughput times (in ticks) are divided by this value.",
                    defaultValue: 1f,
                    minValue: 0.1f,
                    maxValue: 10f
                ),
                settingsCategory: "Trains",
                changeDuringGame: true
            )
        );
        
        // LOGISTICS
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.VehicleCargoPickupDuration,
                    description: "Adjusts the duration of cargo pickup from (or delivery to) storage.  This is for full cargo, partial cargo are scaled down linearly.",
                    defaultValue: 2,
                    options: new string[] { "Instant", "Fast", "Default", "Slow", "Slowest" }
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );
        
        // LOGISTICS
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.OreSortingPlantSortingDuration,
                    description: "Adjusts the duration of time that it takes to process ore in the sorting plant.",
                    defaultValue: 2,
                    options: new string[] { "Instant", "Fast", "Default", "Slow", "Slowest" }
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );

        // LOGISTICS
        // INNER=DROPDOWN
        CreateDefaultSetting(
            new ModProperty(
                new ModSettingDropdown(
                    settingName: Ids.Settings.OreSortingPlantBaseCapacity,
                    description: "Adjusts the BASE capacity of ore sorting plants.  This number can be modified in other ways by the base game.",
                    defaultValue: 2,
                    options: new string[] { "Infinite", "Mega", "Default", "Small", "Tiny" }
                ),
                settingsCategory: "Logistics",
                changeDuringGame: true
            )
        );
        
        // The flag is set only after every registration above has returned; if CreateSetting
        // throws on a duplicate name, the flag stays false.
        IsInitialized = true;
    }
    
    /// <summary>
    /// Walks the default table and adds each default entry whose name is absent from m_modSettings.
    /// Names already present keep their loaded values, and names that exist only in the save are
    /// left as they are. It finishes by publishing this object as Instance.
    /// </summary>
    public void UpdateFromLoadedSettings(Dict<string, IModSetting> loadedSettings) {
        foreach (var defaultSetting in m_defaultSettings) {
            // If the loaded settings don't contain a setting from default:
            if (!m_modSettings.ContainsKey(defaultSetting.Key)) {
                // The logged value is the default entry's ToString output.
                Log.Info($"[ModSettingsDb] Adding missing default setting '{defaultSetting.Key}' with value {defaultSetting.Value}");
                // Add the missing setting from the default settings
                m_modSettings[defaultSetting.Key] = defaultSetting.Value;
            }
        }

        // Make this db the singleton instance.
        Instance = this;
    }
    
    /// <summary>
    /// Writes one diagnostic line for a single setting. An exception raised while the message is
    /// built, such as a dropdown Value outside its Options, is caught and reported as a warning
    /// instead. Example: a dropdown with Value 2 and options {"1x","2x","3x (default)",...} logs
    /// "Dropdown: Index=2, Selected='3x (default)'".
    /// </summary>
    public void LogSettingValue(string settingId, string settingName) {
        try {
            if (m_modSettings.TryGetValue(settingId, out var setting)) {
                // If this is a ModProperty, we can try to log its inner setting value.
                if (setting is ModProperty modProp) {
                    var inner = modProp.InnerSetting;
                    // No case matches ModSettingInt, so an int inner setting, such as
                    // ShipyardCargoCapacityQuantity, falls through to its ToString output.
                    string logMessage = inner switch {
                        ModSettingBool b => $"Bool: {b.Value}",
                        ModSettingFloat f => $"Float: {f.Value} (Min: {f.MinValue}, Max: {f.MaxValue})",
                        ModSettingDropdown d => $"Dropdown: Index={d.Value}, Selected='{d.Options[d.Value]}'",
                        ModSettingProduct p => $"Product: {p.Value}",
                        _ => inner.ToString()
                    };
                    // Each line shows the caller's display name, the wrapper's category and the
                    // text built above.
                    Log.Info($"[ModSettingsDb] {settingName} ({modProp.SettingsCategory}) = {logMessage}");
                } else {
                    // Otherwise, it's not a ModProperty; log it directly.
                    Log.Info($"[ModSettingsDb] {settingName} = {setting} (Direct setting, not wrapped in ModProperty)");
                }
            } else {
                // A missing id only logs and does not throw.
                Log.Info($"[ModSettingsDb] {settingName} not found in settings");
            }
        } catch (Exception ex) {
            Log.Warning($"[ModSettingsDb] Error logging {settingName}: {ex.Message}");
        }
    }
    
    /// <summary>
    /// Registers a setting both as a default and as a current value. The write to the default table
    /// is by key, so it tolerates repeats, but CreateSetting throws on a name this object already
    /// holds.
    /// </summary>
    private void CreateDefaultSetting<T>(T setting) where T : IModSetting {
        m_defaultSettings[setting.Name] = setting;
        CreateSetting(setting);
    }

    /// <summary>
    /// Adds a new name only. It throws ArgumentException if the name already exists, so it can
    /// never overwrite an entry; UpdateSetting is the path for replacing one.
    /// </summary>
    public void CreateSetting<T>(T setting) where T : IModSetting {
        if (m_modSettings.ContainsKey(setting.Name))
            throw new ArgumentException($"Setting '{setting.Name}' already registered.");
        m_modSettings[setting.Name] = setting;
    }

    /// <summary>
    /// Get the ModProperty setting with the specified name.
    /// </summary>
    /// <typeparam name="T">ModProperty</typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    /// <exception cref="KeyNotFoundException"></exception>
    public T GetSettingValue<T>(string name) where T : IModSetting {
        // Returns the stored object only when it is of type T. A missing name and a wrong type
        // both end in the same KeyNotFoundException, so callers cannot tell these two cases apart.
        if (m_modSettings.TryGetValue(name, out var setting) && setting is T typedSetting)
            return typedSetting;
        throw new KeyNotFoundException($"Setting '{name}' not found or incorrect type.");
    }

    /// <summary>
    /// Get the inner setting of a ModProperty by the name of the ModProperty.
    /// </summary>
    /// <typeparam name="T">The type of the inner setting, such as ModSettingBool.</typeparam>
    /// <param name="name">The name of the setting.</param>
    /// <returns></returns>
    /// <exception cref="KeyNotFoundException"></exception>
    /// <exception cref="InvalidCastException"></exception>
    public T GetInnerSettingValue<T>(string name) where T : IModSetting {
        // All three checks must pass: the name is present, the entry is a ModProperty, and its
        // InnerSetting is a T. For example, asking for ModSettingFloat on
        // LiquidDumpRecipeMultiplier passes the first two checks but fails the third, because that
        // inner setting is a ModSettingDropdown.
        if (m_modSettings.TryGetValue(name, out var setting)
            && setting is ModProperty modProp
            && modProp.InnerSetting is T typedSetting)
            return typedSetting;
        
        // If we get here, something’s off: either not found or not properly wrapped
        if (!(m_modSettings.TryGetValue(name, out var raw) && raw is ModProperty))
            throw new KeyNotFoundException($"Setting '{name}' not found or is not a ModProperty.");

        // This is reached only when the entry exists and is a ModProperty, so the failure lies in
        // the inner type. The different exception type lets callers tell this case apart from a
        // missing or unwrapped entry.
        throw new InvalidCastException(
            $"Inner setting for '{name}' is not of type {typeof(T).Name}.");
    }
    
    /// <summary>
    /// Replaces an existing entry with the given object under that object's Name. It refuses names
    /// that are not already registered, so the table never grows through this method.
    /// </summary>
    public void UpdateSetting<T>(T setting) where T : IModSetting {
        if (m_modSettings.ContainsKey(setting.Name))
            m_modSettings[setting.Name] = setting;
        else
            throw new KeyNotFoundException($"Setting '{setting.Name}' not registered.");
    }
    
    /// <summary>
    /// Overwrites every name in the default table with its default entry. Current entries that have
    /// no default stay as they are.
    /// </summary>
    public void RestoreDefaults() {
        foreach (var kvp in m_defaultSettings)
            m_modSettings[kvp.Key] = kvp.Value;
    }
    
    /// <summary>
    /// Returns false when the name is missing from either table or either entry is not a T.
    /// Otherwise the result depends on how T implements Equals.
    /// </summary>
    public bool IsDefault<T>(string name) where T: IModSetting {
        if (m_modSettings.TryGetValue(name, out var current) && current is T typed
            && m_defaultSettings.TryGetValue(name, out var def) && def is T typedDef)
            return typed.Equals(typedDef);
        return false;
    }

	/// <summary>
	/// Static entry point for the blob writer. The setting data is written later through the queued
	/// delegate, and only when TryStartClassSerialization returns true.
	/// </summary>
	public static void Serialize(ModSettingsDb value, BlobWriter writer) {
		if (writer.TryStartClassSerialization<ModSettingsDb>(value)) {
			writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
			Log.Info("[ModSettingsDb] Enqueueing serialization of configuration file.");
		}
	}

	/// <summary>
	/// Record layout: an int save version, an int count, then for each setting its runtime type's
	/// short name followed by whatever that setting's own Serialize writes. DeserializeData reads
	/// in exactly this order, so any change here must be mirrored there.
	/// </summary>
	private void SerializeData(BlobWriter writer) {
		Log.Info("[ModSettingsDb] Starting serialization of configuration file.");
		writer.WriteInt(CURRENT_SAVE_VERSION);

		// Write the number of settings first
		writer.WriteInt(m_modSettings.Count);
		
		// Write the items in the dictionary
		foreach (var setting in m_modSettings.Values) {
			// Write the type name of the setting first to know which type it is
			writer.WriteString(setting.GetType().Name);
			
			// Use the interface method to serialize the setting.
			setting.Serialize(writer);
		}
	}

	/// <summary>
	/// Mirrors Serialize. The reader supplies the instance and DeserializeData fills it through the
	/// queued delegate rather than here, so the object returned may not hold its settings yet.
	/// </summary>
	public static ModSettingsDb Deserialize(BlobReader reader) {
		if (reader.TryStartClassDeserialization<ModSettingsDb>(out var instance)) {
			reader.EnqueueDataDeserialization(instance, s_deserializeDataDelayedAction);
			Log.Info("[ModSettingsDb] Enqueueing de-serialization of configuration file.");
		}
		return instance;
	}

	private void DeserializeData(BlobReader reader) {
		Log.Info("[ModSettingsDb] Starting de-serialization of configuration file.");

		// Creates the table if the object arrived without one, so that entries read below have
		// somewhere to go.
		if (m_modSettings == null) m_modSettings = new Dict<string, IModSetting>();
		
		// Retrieve save version for potential future version handling.
		LoadedSaveVersion = reader.ReadInt();
		
		// Read the number of settings
		int settingsCount = reader.ReadInt();
		
		// Each pass reads a type-name string, then hands the reader to the matching type's static
		// Deserialize. The result is added with TryAdd, so an entry already under that name keeps
		// its value and the one just read is dropped.
		for (int i = 0; i < settingsCount; i++) {
			// Read the type name to know which setting to deserialize
			string settingTypeName = reader.ReadString();
			Log.Info($"[ModSettingsDb] De-serializing {settingTypeName}.");
			
			// Deserialize based on the setting type name
			IModSetting setting;
			
			// The names must equal what GetType().Name produced at save time; for example, a
			// wrapper is stored as "ModProperty". If a setting class is renamed, its saved name no
			// longer matches any case.
			switch (settingTypeName) {
				case "ModSettingBool":
					setting = ModSettingBool.Deserialize(reader);
					break;
				case "ModSettingInt":
					setting = ModSettingInt.Deserialize(reader);
					break;
				case "ModSettingFloat":
					setting = ModSettingFloat.Deserialize(reader);
					break;
				case "ModSettingProduct":
					setting = ModSettingProduct.Deserialize(reader);
					break;
				case "ModSettingDropdown":
					setting = ModSettingDropdown.Deserialize(reader);
					break;
				case "ModProperty":
					setting = ModProperty.Deserialize(reader);
					break;
				default:
					Log.Warning($"Unknown setting type '{settingTypeName}' encountered during deserialization; skipping.");
					// An unrecognised name adds no entry, and the loop moves on to the next count.
					continue; // Skip to the next setting
			}
			
			// Add the deserialized setting to the dictionary
			m_modSettings.TryAdd(setting.Name, setting);
		}

		// The game's state read after the config gates on this save's version.
		Instance = this;
		// Register initialization after load logic
		reader.RegisterInitAfterLoad(this, "onSavedGameLoad", InitPriority.LastPriority);
	}

	/// <summary>
	/// The static constructor builds the two delegates once. Each one casts the queued object back
	/// to ModSettingsDb to reach the private SerializeData or DeserializeData, so the object given
	/// to the queue must be a ModSettingsDb.
	/// </summary>
	static ModSettingsDb() {
		s_serializeDataDelayedAction = delegate(object obj, BlobWriter writer) {
			((ModSettingsDb)obj).SerializeData(writer);
		};
		s_deserializeDataDelayedAction = delegate(object obj, BlobReader reader) {
			((ModSettingsDb)obj).DeserializeData(reader);
		};
	}

	/// <summary>
	/// This delegate is handed to EnqueueDataSerialization by Serialize.
	/// </summary>
	private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction;

	/// <summary>
	/// This delegate is handed to EnqueueDataDeserialization by Deserialize.
	/// </summary>
	private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction;
}
