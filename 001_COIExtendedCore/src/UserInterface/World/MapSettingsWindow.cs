/*
 * Builds a settings panel that edits the map-generator config in place. Each slider, range slider,
 * toggle and the seed field writes into the config object when the user commits a change. The
 * three slider factories each register a closure in resetActions, and the constructor adds one
 * final closure for the toggles and the seed. This lets ResetToDefaults call Reset on the config
 * and then push defaults back into the controls in registration order. Every committed slider
 * change recomputes the estimated location count, copies it into MapPointCount when automatic mode
 * is on, and recolours the estimate display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COIExtended.Core.RandomWorldGen;
using COIExtended.Core.UserInterface.Components;
// Core's own slider, not the game's of the same name.
using SliderWithIncrements = COIExtended.Core.UserInterface.Components.SliderWithIncrements;
using Mafi;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Core.UserInterface.World
{
    /// <summary>
    /// The window is a Column holding a row of two scroll columns (60% and 30% wide) above a row
    /// with the reset button. The map and loot panels go in the left column and the
    /// additional-modifiers panel goes in the right column.
    /// </summary>
    public class MapSettingsWindow : Column
    {
        /// <summary>
        /// The object returned by MapGeneratorConfig.Instance at construction time. Every control
        /// callback and reset closure reads and writes this one reference for the window's
        /// lifetime.
        /// </summary>
        private readonly MapGeneratorConfig mapGenerator;
        /// <summary>
        /// Closures that push default values back into controls and the config. Each Create* call
        /// adds one during construction, and the constructor adds one last. ResetToDefaults runs
        /// them in that order.
        /// </summary>
        private readonly List<Action> resetActions;
        /// <summary>
        /// Null until CreateNewInstance runs. Each call replaces the stored window with a new one.
        /// </summary>
        private static MapSettingsWindow? s_currentInstance;

        /// <summary>
        /// The automatic-location toggle. Every slider commit handler reads it to decide whether
        /// MapPointCount should follow the estimate.
        /// </summary>
        private readonly Toggle m_automaticLocations;
        /// <summary>
        /// Shows the result of EstimateLocationCount, coloured against MapPointCount: green when
        /// the estimate is lower, white when equal, red when higher. It shows the literal "200"
        /// until the first recompute.
        /// </summary>
        private readonly Display m_estimatedCountDisplay;
        /// <summary>
        /// Kept as a field so the randomize button, the edit-end handler and the reset closure can
        /// all rewrite the seed text.
        /// </summary>
        private readonly IComponentWithText m_seedEntry;
        /// <summary>
        /// Returns null before CreateNewInstance has run. Callers see the window only as a Column.
        /// </summary>
        public static Column CurrentInstance => s_currentInstance;

        /// <summary>
        /// Controls read the config only when built or reset. Calling this again builds a window
        /// that reflects the config's current values.
        /// </summary>
        public static void CreateNewInstance()
        {
            s_currentInstance = new MapSettingsWindow();
        }

        /// <summary>
        /// Every control is wired to a config setter as it is created. The toggle and seed reset
        /// closure is registered last, after all slider closures.
        /// </summary>
        public MapSettingsWindow()
        {
            // The panel edits the config the map generator reads.
            mapGenerator = MapGeneratorConfig.Instance;
            // This list must exist before the first Create* call below, because each of those
            // calls appends a reset closure to it.
            resetActions = new List<Action>();
            this.AlignItemsStretch().Padding(1.pt());

            // Declared before the panels so the automatic toggle's handler and the final reset
            // closure can capture it. locationSlider is assigned inside the BodyAdd argument list,
            // earlier than any point at which the toggle handler could run.
            UiComponent locationSlider;
            Toggle branchesConnect, startExplored, shipBuilding, defaultMap, useClassicLoot, useRadiatedLoot;

            // Left Column
            var leftColumn = new ScrollColumn()
                .Padding(10.px())
                .MinWidth(60.Percent())
                .MaxWidth(60.Percent())
                .Gap(6.px());

            // The map panel holds the sector count, three min/max ranges, map width and height,
            // location count, edge buffer and mine multiplier, followed by the estimate row. Only
            // Sectors and Mine Multiplier pass useIncrements 1.
            var mapGenSection = new PanelWithHeader("Map Generation Settings".AsLoc())
                .BodyGap(6.px())
                .AlignSelfStretch();
            // The panel starts expanded.
            mapGenSection.Collapsed(false);
            // Children are added in argument order. The trailing UiComponent array (label,
            // estimate display, toggle) is laid out on its own row through StartNewRow.
            mapGenSection.BodyAdd(
                CreateSettingSlider(
                    name: "Sectors",
                    description: "Sets the number of sectors (2 to 8) dividing the map. Fewer sectors create more connected paths with fewer dead ends. More sectors create more isolated, branching paths, especially if sectors cannot connect.",
                    initialValue: mapGenerator.NumOfSectors,
                    minValue: 2,
                    maxValue: 8,
                    onChange: v => mapGenerator.NumOfSectors = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_NUM_OF_SECTORS,
                    useIncrements: 1
                ),
                CreateSettingMinMaxSlider(
                    name: "Location Distance",
                    description: "Sets the minimum and maximum distance (in km) between locations on the map. Closer distances create denser maps, while larger distances spread locations out.",
                    initialMinValue: mapGenerator.MinPointDistance,
                    initialMaxValue: mapGenerator.MaxPointDistance,
                    minValue: 150,
                    maxValue: 500,
                    defaultMinValue: MapGeneratorConfig.DEFAULT_MIN_POINT_DISTANCE,
                    defaultMaxValue: MapGeneratorConfig.DEFAULT_MAX_POINT_DISTANCE,
                    onChangeLow: v => mapGenerator.MinPointDistance = v,
                    onChangeHigh: v => mapGenerator.MaxPointDistance = v,
                    increments: 0,
                    minRange: 50
                ),
                CreateSettingMinMaxSlider(
                    name: "Connection Count",
                    description: "Sets the minimum and maximum number of connections each location can have. More connections create a more interconnected map.",
                    initialMinValue: mapGenerator.MinPointConnections,
                    initialMaxValue: mapGenerator.MaxPointConnections,
                    minValue: 2,
                    maxValue: 5,
                    defaultMinValue: MapGeneratorConfig.DEFAULT_MIN_POINT_CONNECTIONS,
                    defaultMaxValue: MapGeneratorConfig.DEFAULT_MAX_POINT_CONNECTIONS,
                    onChangeLow: v => mapGenerator.MinPointConnections = v,
                    onChangeHigh: v => mapGenerator.MaxPointConnections = v,
                    increments: 0,
                    minRange: 2
                ),
                CreateSettingMinMaxSlider(
                    name: "Connection Distance",
                    description: "Sets the minimum and maximum distance (in km) for connections between locations. Longer distances allow connections between farther locations.",
                    initialMinValue: mapGenerator.MinConnectionDistance,
                    initialMaxValue: mapGenerator.MaxConnectionDistance,
                    minValue: 150,
                    maxValue: 500,
                    defaultMinValue: MapGeneratorConfig.DEFAULT_MIN_CONNECTION_DISTANCE,
                    defaultMaxValue: MapGeneratorConfig.DEFAULT_MAX_CONNECTION_DISTANCE,
                    onChangeLow: v => mapGenerator.MinConnectionDistance = v,
                    onChangeHigh: v => mapGenerator.MaxConnectionDistance = v,
                    increments: 0,
                    minRange: 50
                ),
                CreateSettingSlider(
                    name: "Max Width",
                    description: "Sets the maximum width of the world map (in km). Larger values create wider maps.",
                    initialValue: mapGenerator.MapGridSizeX,
                    minValue: 2500,
                    maxValue: 7500,
                    onChange: v => mapGenerator.MapGridSizeX = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_MAP_GRID_SIZE_X,
                    useIncrements: 0
                ),
                CreateSettingSlider(
                    name: "Max Height",
                    description: "Sets the maximum height of the world map (in km). Larger values create taller maps.",
                    initialValue: mapGenerator.MapGridSizeY,
                    minValue: 2500,
                    maxValue: 7500,
                    onChange: v => mapGenerator.MapGridSizeY = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_MAP_GRID_SIZE_Y,
                    useIncrements: 0
                ),
                (locationSlider = CreateSettingSlider(
                    name: "Location Count",
                    description: "Sets the maximum number of locations on the map (100 to 999). Higher counts create maps with more places to visit.",
                    initialValue: mapGenerator.MapPointCount,
                    minValue: 100,
                    maxValue: 999,
                    onChange: v => mapGenerator.MapPointCount = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_MAP_POINT_COUNT,
                    useIncrements: 0
                )),
                CreateSettingSlider(
                    name: "Edge Buffer",
                    description: "Sets the empty space (in km) around the map’s edges. Larger buffers create more open space at the map’s borders.",
                    initialValue: mapGenerator.MapEdgeBuffer,
                    minValue: 50,
                    maxValue: 1000,
                    onChange: v => mapGenerator.MapEdgeBuffer = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_MAP_EDGE_BUFFER,
                    useIncrements: 0
                ),
                CreateSettingSlider(
                    name: "Mine Multiplier",
                    description: "Higher Mine Multiplier settings (1x to 5x) increase the number of world mines generated on the map. Each mine type’s base count is multiplied by the selected value, so mine types like Rock that appear multiple times by default will generate even more.",
                    initialValue: mapGenerator.MinesMultiplier,
                    minValue: 1,
                    maxValue: 5,
                    onChange: v => mapGenerator.MinesMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_MINES_MULTIPLIER,
                    useIncrements: 1
                ),
                new HorizontalDivider(),
                new UiComponent[]
                {
                    new Label("Estimated Location Count".AsLoc())
                        .Class(Cls.bold)
                        .MarginRight(7.Percent())
                        .Tooltip("Shows an estimate of the locations needed for a balanced map based on your settings. If the Location Count is much lower than this estimate, the map may not generate well.".AsLoc()),
                    m_estimatedCountDisplay = new Display("200".AsLoc()),
                    (m_automaticLocations = new Toggle(true)
                        .Label("Set Automatically".AsLoc())
                        .OnValueChanged((bool isOn) =>
                        {
                            // In automatic mode the manual Location Count row is hidden, because
                            // MapPointCount is driven by the estimate instead.
                            locationSlider.SetVisible(!isOn);
                            // The estimate is recomputed at the moment the mode flips so the
                            // display matches the current config.
                            int estimatedCount = MapGeneratorConfig.EstimateLocationCount(mapGenerator);
                            m_estimatedCountDisplay.Value(estimatedCount);
                            // Switching off sets MapPointCount to the default, not to the slider's
                            // last value. For example, with an estimate of 350, turning the toggle
                            // on sets 350. Turning it off sets DEFAULT_MAP_POINT_COUNT, while the
                            // slider row may still show an older number.
                            mapGenerator.MapPointCount = isOn ? estimatedCount : MapGeneratorConfig.DEFAULT_MAP_POINT_COUNT;
                            // When automatic mode is on, MapPointCount equals the estimate, so the
                            // colour is white. Green or red can appear only in manual mode.
                            if (estimatedCount < mapGenerator.MapPointCount)
                                m_estimatedCountDisplay.TextColor(ColorRgba.Green);
                            else if (estimatedCount == mapGenerator.MapPointCount)
                                m_estimatedCountDisplay.TextColor(ColorRgba.White);
                            else if (estimatedCount > mapGenerator.MapPointCount)
                                m_estimatedCountDisplay.TextColor(ColorRgba.Red);
                        })
                        .Tooltip("When enabled, the map automatically sets the Location Count to an optimal value based on your other settings.".AsLoc())
                        .MarginLeft(50.Percent()))
                }.StartNewRow());

            // The map panel is the first child of the left column.
            leftColumn.Add(mapGenSection);

            // Right Column
            var rightColumn = new ScrollColumn()
                .Padding(10.px())
                .MinWidth(30.Percent())
                .MaxWidth(30.Percent())
                .Gap(6.px());

            // The loot panel holds two 0–1 chance sliders with no snapping and seven 0–5
            // multipliers that snap in 0.5 steps. It is added to the left column after the map
            // panel.
            var lootGenSection = new PanelWithHeader("Loot Generation Settings".AsLoc())
                .BodyGap(6.px())
                .AlignSelfStretch();
            lootGenSection.Collapsed(false);
            // Float literals select the float overload of CreateSettingSlider, which shows one
            // decimal and passes the value through unrounded.
            lootGenSection.BodyAdd(
                CreateSettingSlider(
                    name: "Nothing Found Chance",
                    description: "ets the chance (0.0 to 1.0) of finding no loot at non-pirate locations. Higher values make empty locations more likely.",
                    initialValue: mapGenerator.NothingFoundFrequency,
                    minValue: 0f,
                    maxValue: 1f,
                    onChange: v => mapGenerator.NothingFoundFrequency = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_NOTHING_FOUND_FREQUENCY,
                    useIncrements: 0f
                ),
                CreateSettingSlider(
                    name: "Pirate Nothing Found Chance",
                    description: "Sets the chance (0.0 to 1.0) of finding no loot at pirate locations. Higher values make empty pirate locations more likely.",
                    initialValue: mapGenerator.PirateNothingFoundFrequency,
                    minValue: 0f,
                    maxValue: 1f,
                    onChange: v => mapGenerator.PirateNothingFoundFrequency = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_PIRATE_NOTHING_FOUND_FREQUENCY,
                    useIncrements: 0f
                ),
                CreateSettingSlider(
                    name: "Overall Loot Multiplier",
                    description: "Multiplies the total amount of all loot found (0.0x to 5.0x). Higher values increase loot quantities across all locations.",
                    initialValue: mapGenerator.LootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.LootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                ),
                CreateSettingSlider(
                    name: "Advanced Loot Multiplier",
                    description: "Multiplies the amount of advanced products like electronics and construction parts (0.0x to 5.0x). Higher values yield more advanced loot.",
                    initialValue: mapGenerator.AdvancedLootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.AdvancedLootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_ADVANCED_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                ),
                CreateSettingSlider(
                    name: "Basic Loot Multiplier",
                    description: "Multiplies the amount of basic products like steel, concrete, and glass (0.0x to 5.0x). Higher values yield more basic loot.",
                    initialValue: mapGenerator.BasicLootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.BasicLootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_BASIC_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                ),
                CreateSettingSlider(
                    name: "Raw Loot Multiplier",
                    description: "Multiplies the amount of raw materials like ores and scrap (0.0x to 5.0x). Higher values yield more raw materials.",
                    initialValue: mapGenerator.RawLootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.RawLootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_RAW_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                ),
                CreateSettingSlider(
                    name: "Fuel Loot Multiplier",
                    description: "Multiplies the amount of fuel products like diesel and hydrogen (0.0x to 5.0x). Higher values yield more fuel.",
                    initialValue: mapGenerator.FuelLootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.FuelLootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_FUEL_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                ),
                CreateSettingSlider(
                    name: "Food Loot Multiplier",
                    description: "Multiplies the amount of food products like bread and meat (0.0x to 5.0x). Higher values yield more food.",
                    initialValue: mapGenerator.FoodLootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.FoodLootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_FOOD_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                ),
                CreateSettingSlider(
                    name: "Pirate Loot Multiplier",
                    description: "Multiplies the amount of loot found at pirate locations (0.0x to 5.0x). Higher values yield more loot from pirate sites.",
                    initialValue: mapGenerator.PirateLootMultiplier,
                    minValue: 0f,
                    maxValue: 5f,
                    onChange: v => mapGenerator.PirateLootMultiplier = v,
                    defaultValue: MapGeneratorConfig.DEFAULT_PIRATE_LOOT_MULTIPLIER,
                    useIncrements: 0.5f
                )
            );
            // The loot panel goes below the map panel in the same scrolling column.
            leftColumn.Add(lootGenSection);

            // The toggles and seed row form the only content of the right column.
            var additionalSection = new PanelWithHeader("Additional Modifiers".AsLoc())
                .BodyGap(6.px())
                .AlignSelfStretch();
            additionalSection.Collapsed(false);
            // Each toggle starts from its config value and writes straight back on change. These
            // setters do not recompute the estimate or change MapPointCount.
            additionalSection.BodyAdd(
                (branchesConnect = new Toggle(false)
                    .Label("Sectors Can Connect".AsLoc())
                    .Value(mapGenerator.CanSectorsConnect)
                    .OnValueChanged((b) => mapGenerator.CanSectorsConnect = b)
                    .Tooltip("When enabled, sectors can connect to each other if they meet the connection distance and count settings, creating a more linked map.".AsLoc())),
                (startExplored = new Toggle(false)
                    .Label("Map Starts Explored".AsLoc())
                    .Value(mapGenerator.MapStartExplored)
                    .OnValueChanged((b) => mapGenerator.MapStartExplored = b)
                    .Tooltip("When enabled, the entire world map is visible from the start, but you must still visit locations to explore them.".AsLoc())),
                new UiComponent[]
                {
                    (UiComponent)(m_seedEntry = new TextField()
                        .Label("Random Seed".AsLoc())
                        .Value((mapGenerator.MapSeed ?? "").AsLoc())
                        .OnEditEnd(handleSeedInputValidation)
                        .Tooltip("Sets the seed for random map generation. Use the same seed to generate the same map, or randomize for a new map.".AsLoc())),
                    new ButtonIconGlow(
                        "Assets/Unity/UserInterface/General/Randomize.svg",
                        () =>
                        {
                            // Requests a seed with 12 passed to GetRandomSeed, the same cap that
                            // handleSeedInputValidation applies to typed seeds.
                            mapGenerator.MapSeed = ProceduralPointGenerator.GetRandomSeed(12);
                            // The config is set first and then mirrored into the field, so both
                            // hold the same seed.
                            m_seedEntry.SetValue(mapGenerator.MapSeed.AsLoc());
                        }
                    )
                }.StartNewRow(),
                (shipBuilding = new Toggle(false)
                    .Label("Enable Ship Building".AsLoc())
                    .Value(mapGenerator.EnableShipBuilding)
                    .OnValueChanged((b) => mapGenerator.EnableShipBuilding = b)
                    .Tooltip("When enabled, only two cargo ships spawn naturally, and a Drydock building is available to construct additional ships. When disabled, standard ship trading from the base game is available.".AsLoc())),
                (defaultMap = new Toggle(false)
                    .Label("Use Default Map".AsLoc())
                    .Value(mapGenerator.UseDefaultMap)
                    .OnValueChanged((b) => mapGenerator.UseDefaultMap = b)
                    .Tooltip("When enabled, the game uses the base game’s map from before random world generation, ignoring custom settings.".AsLoc())),
                (useClassicLoot = new Toggle(false)
                    .Label("Legacy Loot Generation".AsLoc())
                    .Value(mapGenerator.UseClassicLootGeneration)
                    .OnValueChanged((b) => mapGenerator.UseClassicLootGeneration = b)
                    .Tooltip("When enabled, only Construction Parts and Electronics (based on tier) are found as loot, with quantities still affected by loot multipliers.".AsLoc())),
                (useRadiatedLoot = new Toggle(false)
                    .Label("Radiated Loot".AsLoc())
                    .Value(mapGenerator.UseRadiatedLootInGeneration)
                    .OnValueChanged((b) => mapGenerator.UseRadiatedLootInGeneration = b)
                    .Tooltip("When enabled, loot may include radiated items, which can be dangerous and potentially harm your population.".AsLoc()))
            );
            rightColumn.Add(additionalSection);

            // Main Layout
            var mainRow = new Row(2.px()).AlignItemsStretch().Add(leftColumn, rightColumn);
            // The reset button row calls ResetToDefaults on click.
            var resetArea = new Row(2.px()).Add(
                new ButtonText("Reset to Defaults".AsLoc()).OnClick(ResetToDefaults).PaddingTop(10.px())
            );
            this.Add(mainRow, resetArea);
            // Registered after every slider closure, so it runs last on reset. It reloads the
            // toggles from the config after Reset, except sectors-connect and start-explored,
            // which are forced to true and false here.
            resetActions.Add(() =>
            {
                mapGenerator.CanSectorsConnect = true;
                mapGenerator.MapStartExplored = false;
                branchesConnect.Value(mapGenerator.CanSectorsConnect);
                startExplored.Value(mapGenerator.MapStartExplored);
                shipBuilding.Value(mapGenerator.EnableShipBuilding);
                defaultMap.Value(mapGenerator.UseDefaultMap);
                useClassicLoot.Value(mapGenerator.UseClassicLootGeneration);
                useRadiatedLoot.Value(mapGenerator.UseRadiatedLootInGeneration);
                // Reset always leaves automatic mode off, and the Location Count row is made
                // visible again to match.
                m_automaticLocations.Value(false); // Default to manual
                locationSlider.SetVisible(true);
                // Shows the seed as Reset left it. A null seed displays as empty text.
                m_seedEntry.SetValue((mapGenerator.MapSeed ?? "").AsLoc());
                // The estimate is refreshed here, but its colour is set afterwards in
                // ResetToDefaults, once MapPointCount is final.
                int estimatedCount = MapGeneratorConfig.EstimateLocationCount(mapGenerator);
                m_estimatedCountDisplay.Value(estimatedCount);
            });
        }

        /// <summary>
        /// Runs when editing of the seed field ends.
        /// </summary>
        private void handleSeedInputValidation(string userInput)
        {
            // Keeps only letters and digits and truncates to 12 characters. For example, "ab-12
            // cd!" becomes "ab12cd".
            string sanitized = new string(
                userInput.Where(c => char.IsLetterOrDigit(c)).Take(12).ToArray()
            );
            // If nothing survives sanitizing, the previous seed is kept instead of being cleared.
            mapGenerator.MapSeed = string.IsNullOrEmpty(sanitized) ? mapGenerator.MapSeed : sanitized;
            // The field is always rewritten, so it shows the stored seed rather than the raw
            // input, even when that input was rejected.
            m_seedEntry.SetValue((mapGenerator.MapSeed ?? "").AsLoc());
        }

        /// <summary>
        /// The order matters: the config is reset, then the closures push values into the controls,
        /// then MapPointCount and the colour are settled last.
        /// </summary>
        private void ResetToDefaults()
        {
            // Config defaults come first so the final closure's reads of toggle fields and the
            // seed see reset values.
            mapGenerator.Reset();
            // Slider closures run in creation order, then the toggle and seed closure runs.
            foreach (var action in resetActions)
            {
                action();
            }
            // Update display after reset
            int estimatedCount = MapGeneratorConfig.EstimateLocationCount(mapGenerator);
            // Runs after all closures, so it overrides the Location Count closure's own write to
            // MapPointCount. It reads the toggle after the last closure has set it.
            mapGenerator.MapPointCount = m_automaticLocations.GetValue() ? estimatedCount : MapGeneratorConfig.DEFAULT_MAP_POINT_COUNT; // Respect toggle
            // The same colour rule as the slider handlers: below is green, equal is white, above
            // is red.
            if (estimatedCount < mapGenerator.MapPointCount)
                m_estimatedCountDisplay.TextColor(ColorRgba.Green);
            else if (estimatedCount == mapGenerator.MapPointCount)
                m_estimatedCountDisplay.TextColor(ColorRgba.White);
            else if (estimatedCount > mapGenerator.MapPointCount)
                m_estimatedCountDisplay.TextColor(ColorRgba.Red);
        }

        /// <summary>
        /// Builds the integer slider row: a bold label with the description as tooltip, the slider,
        /// and a value label. useIncrements 1 enables snapping with step 1. Any other value leaves
        /// snapping off, passing the value as the step when positive and 1 otherwise. Dragging
        /// updates only the label, and a commit writes the config and refreshes the estimate.
        /// </summary>
        private UiComponent CreateSettingSlider(
            string name,
            string description,
            int initialValue,
            int minValue,
            int maxValue,
            Action<int> onChange,
            int defaultValue,
            int useIncrements = 0)
        {
            var row = new Row();
            var label = new Label(name.AsLoc())
                .Tooltip(description.AsLoc())
                .TextAlign(TextAlignment.MiddleLeft)
                .MinWidth(25.Percent())
                .Class(Cls.bold);

            // The text comes from initialValue, not from the slider, so both start in agreement
            // only because the same value is passed to both.
            IComponentWithText settingValue = new Label($"{initialValue}".AsLoc())
            .TextAlign(TextAlignment.MiddleRight)
            .MinWidth(10.Percent())
            .Class(Cls.bold);

            // This is Core's SliderWithIncrements (see the using alias), not the game's slider of
            // the same name.
            var settingSlider = new SliderWithIncrements()
                .Range(minValue, maxValue)
                .SetValues(initialValue)
                .WithIncrements(useIncrements == 1 ? true : false, useIncrements > 0 ? useIncrements : 1)
                .MinWidth(50.Percent())
                .PaddingLeftRight(7.px())
                .PaddingTopBottom(7.px())
                .OnValueChangedForPreview(newValue =>
                {
                    // Preview fires while dragging. It only updates the label, and the config
                    // stays untouched until the commit.
                    settingValue.SetValue($"{MafiMath.RoundToInt(newValue)}".AsLoc());
                })
                .OnValueChanged(newValue =>
                {
                    settingValue.SetValue($"{MafiMath.RoundToInt(newValue)}".AsLoc());
                    // The slider reports a float, so it is rounded before reaching the int setter.
                    // For example, 4.6 becomes 5.
                    onChange(MafiMath.RoundToInt(newValue));
                    int estimatedCount = MapGeneratorConfig.EstimateLocationCount(mapGenerator);
                    m_estimatedCountDisplay.Value(estimatedCount);
                    // In manual mode MapPointCount keeps the user's value and only the colour
                    // reacts. For the Location Count slider itself, onChange has already written
                    // MapPointCount before this check.
                    if (m_automaticLocations.GetValue())
                    {
                        mapGenerator.MapPointCount = estimatedCount; // Update MapPointCount only
                    }
                    if (estimatedCount < mapGenerator.MapPointCount)
                        m_estimatedCountDisplay.TextColor(ColorRgba.Green);
                    else if (estimatedCount == mapGenerator.MapPointCount)
                        m_estimatedCountDisplay.TextColor(ColorRgba.White);
                    else if (estimatedCount > mapGenerator.MapPointCount)
                        m_estimatedCountDisplay.TextColor(ColorRgba.Red);
                });

            row.Add(label, settingSlider, settingValue);
            row.PaddingLeft(0.px());

            // Sets the slider, label and config to defaultValue. The estimate and colour are left
            // for ResetToDefaults to update once after all closures.
            resetActions.Add(() =>
            {
                settingSlider.SetValues(defaultValue);
                settingValue.SetValue($"{defaultValue}".AsLoc());
                onChange(defaultValue);
            });

            return row;
        }

        /// <summary>
        /// Float variant of the slider row. It shows one decimal with an "x" suffix unless the
        /// range is exactly 0 to 1. So 2.5 on a 0–5 slider reads "2.5x", while a chance slider
        /// reads "0.4". Snapping is enabled only when useIncrements is positive, using it as the
        /// step.
        /// </summary>
        private UiComponent CreateSettingSlider(
            string name,
            string description,
            float initialValue,
            float minValue,
            float maxValue,
            Action<float> onChange,
            float defaultValue,
            float useIncrements = 0f)
        {
            var row = new Row();
            var label = new Label(name.AsLoc())
                .Tooltip(description.AsLoc())
                .TextAlign(TextAlignment.MiddleLeft)
                .MinWidth(25.Percent())
                .Class(Cls.bold);

            // The suffix test is repeated in every label update so preview, commit and reset text
            // all follow the same format.
            IComponentWithText settingValue = new Label($"{initialValue:F1}{(minValue == 0f && maxValue == 1f ? "" : "x")}".AsLoc())
                .TextAlign(TextAlignment.MiddleRight)
                .MinWidth(10.Percent())
                .Class(Cls.bold);

            // The chance sliders pass 0, so they call WithIncrements(false, 0). The multipliers
            // pass 0.5, giving WithIncrements(true, 0.5).
            var settingSlider = new SliderWithIncrements()
                .Range(minValue, maxValue)
                .SetValues(initialValue)
                .WithIncrements(useIncrements > 0f, useIncrements)
                .MinWidth(50.Percent())
                .PaddingLeftRight(7.px())
                .PaddingTopBottom(7.px())
                .OnValueChangedForPreview(newValue =>
                {
                    settingValue.SetValue($"{newValue:F1}{(minValue == 0f && maxValue == 1f ? "" : "x")}".AsLoc());
                })
                .OnValueChanged(newValue =>
                {
                    settingValue.SetValue($"{newValue:F1}{(minValue == 0f && maxValue == 1f ? "" : "x")}".AsLoc());
                    // Unlike the int overload, the value is forwarded without rounding.
                    onChange(newValue);
                    int estimatedCount = MapGeneratorConfig.EstimateLocationCount(mapGenerator);
                    m_estimatedCountDisplay.Value(estimatedCount);
                    if (m_automaticLocations.GetValue())
                    {
                        mapGenerator.MapPointCount = estimatedCount; // Update MapPointCount only
                    }
                    if (estimatedCount < mapGenerator.MapPointCount)
                        m_estimatedCountDisplay.TextColor(ColorRgba.Green);
                    else if (estimatedCount == mapGenerator.MapPointCount)
                        m_estimatedCountDisplay.TextColor(ColorRgba.White);
                    else if (estimatedCount > mapGenerator.MapPointCount)
                        m_estimatedCountDisplay.TextColor(ColorRgba.Red);
                });

            row.Add(label, settingSlider, settingValue);
            row.PaddingLeft(0.px());

            // Resets the slider, label and config to defaultValue. The estimate and colour are
            // recomputed later in ResetToDefaults.
            resetActions.Add(() =>
            {
                settingSlider.SetValues(defaultValue);
                settingValue.SetValue($"{defaultValue:F1}{(minValue == 0f && maxValue == 1f ? "" : "x")}".AsLoc());
                onChange(defaultValue);
            });

            return row;
        }

        /// <summary>
        /// Builds a range-slider row for a paired low/high setting. Every commit calls both
        /// setters, even when only one thumb moved. Snapping and minimum range are applied after
        /// the callbacks, and only when positive. Callers pass increments 0 and minRange 50 for the
        /// distance ranges and 2 for connection counts.
        /// </summary>
        private UiComponent CreateSettingMinMaxSlider(
            string name,
            string description,
            int initialMinValue,
            int initialMaxValue,
            int minValue,
            int maxValue,
            int defaultMinValue,
            int defaultMaxValue,
            Action<int> onChangeLow,
            Action<int> onChangeHigh,
            int increments = 0,
            int minRange = 1)
        {

            var row = new Row();
            var label = new Label(name.AsLoc())
                .Tooltip(description.AsLoc())
                .TextAlign(TextAlignment.MiddleLeft)
                .MinWidth(25.Percent())
                .Class(Cls.bold);

            // Shown as "low - high", for example "200 - 350".
            IComponentWithText settingValue = new Label($"{initialMinValue} - {initialMaxValue}".AsLoc())
            .TextAlign(TextAlignment.MiddleRight)
            .MinWidth(10.Percent())
            .Class(Cls.bold);

            // Preview updates only the text, while a commit also writes both config fields and
            // refreshes the estimate.
            var settingSlider = new RangeSliderWithIncrements()
            .Range(minValue, maxValue)
            .SetValues(initialMinValue, initialMaxValue)
            .MinWidth(50.Percent())
            .PaddingLeftRight(7.px())
            .PaddingTopBottom(7.px())
            .OnValueChangedForPreview((low, high) =>
            {
                settingValue.SetValue($"{low} - {high}".AsLoc());
            })
            .OnValueChanged((low, high) =>
            {
                settingValue.SetValue($"{low} - {high}".AsLoc());
                // Low is written before high, and the estimate is computed only after both are in
                // the config.
                onChangeLow(low);
                onChangeHigh(high);
                int estimatedCount = MapGeneratorConfig.EstimateLocationCount(mapGenerator);
                m_estimatedCountDisplay.Value(estimatedCount);
                // Automatic mode copies the estimate into MapPointCount, the same rule the
                // single-value sliders apply.
                if (m_automaticLocations.GetValue())
                {
                    mapGenerator.MapPointCount = estimatedCount; // Update MapPointCount only
                }
                if (estimatedCount < mapGenerator.MapPointCount)
                    m_estimatedCountDisplay.TextColor(ColorRgba.Green);
                else if (estimatedCount == mapGenerator.MapPointCount)
                    m_estimatedCountDisplay.TextColor(ColorRgba.White);
                else if (estimatedCount > mapGenerator.MapPointCount)
                    m_estimatedCountDisplay.TextColor(ColorRgba.Red);
            });

            // With 0, as every caller in this window passes, no snapping is configured.
            if (increments > 0)
                settingSlider.WithIncrements(true, increments);

            // The minimum gap is set only when minRange is positive. Passing 0 leaves it unset.
            if (minRange > 0)
                settingSlider.WithMinRange(minRange);

            row.Add(label, settingSlider, settingValue);
            row.PaddingLeft(0.px());

            // Pushes both defaults into the slider, the text and the config. The estimate is
            // refreshed later by ResetToDefaults.
            resetActions.Add(() =>
            {
                settingSlider.SetValues(defaultMinValue, defaultMaxValue);
                settingValue.SetValue($"{defaultMinValue} - {defaultMaxValue}".AsLoc());
                onChangeLow(defaultMinValue);
                onChangeHigh(defaultMaxValue);
            });

            return row;
        }
    }
}
