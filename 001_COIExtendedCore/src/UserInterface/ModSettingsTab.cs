/*
 * Builds a settings page from the current mod settings in ModSettingsDb and adds a button that
 * starts the game's map editor with all loaded mods. update() runs once, in the constructor. It
 * groups ModProperty entries by category and deals the category sections into three columns.
 * createSettingControl picks a control for each setting's inner type. Every accepted edit wraps
 * the setting's SetValue result in a new ModProperty and passes it to UpdateSetting. If a game was
 * loaded, settings whose ChangeDuringGame is false are disabled and the editor button is off. The
 * button finds IMain at click time by walking up the UI parents with reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using COIExtended.Core.Harmony.MapEditorPatches;
using COIExtended.Core.UserSettings;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Game;
using Mafi.Core.Mods;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
namespace COIExtended.Core.UserInterface
{
    /// <summary>
    /// A Column that fills itself with the whole settings layout when constructed; it has no
    /// refresh method, so the values shown are those current at construction.
    /// </summary>
    public class ModSettingsTab : Column
    {
        /// <summary>
        /// Taken from the shared instance at construction; every control's change handler writes
        /// through it.
        /// </summary>
        private readonly ModSettingsDb m_settingsDb;
        /// <summary>
        /// Read while controls are built, so it fixes both the lock state and the button state for
        /// the life of this tab.
        /// </summary>
        private readonly bool m_gameWasLoaded;
        /// <summary>
        /// Shared by the text fields and dropdowns so their labels line up; toggles do not use it.
        /// </summary>
        private static readonly Percent LABEL_WIDTH = 55.Percent();
        /// <summary>
        /// Vertical gap between category sections stacked inside one column.
        /// </summary>
        private static readonly Px SECTION_GAP = 4.pt();

        /// <summary>
        /// When gameWasLoaded is true, the page locks options whose ChangeDuringGame is false. It also
        /// disables the map editor button.
        /// </summary>
        public ModSettingsTab(bool gameWasLoaded)
        {
            m_settingsDb = ModSettingsDb.Instance;
            m_gameWasLoaded = gameWasLoaded;
            // Builds the full UI right away, reading CurrentSettings at this moment.
            update();
        }

        /// <summary>
        /// Tries to find IMain from the parent UI hierarchy.
        /// </summary>
        private Option<IMain> tryGetIMain()
        {
            try
            {
                // Traverse up the UI hierarchy to find IMain
                UiComponent current = this;
                // depth counts the moves upward and is checked before each component is inspected,
                // so at most 20 components are checked, this one included.
                int maxDepth = 20; // Prevent infinite loops
                int depth = 0;

                while (current != null && depth < maxDepth)
                {
                    // Check if this component has a field that can give us IMain
                    try
                    {
                        // Only a field declared on the component's runtime type is found this way;
                        // a private m_main declared on a base class is not returned by GetField.
                        var mainField = current.GetType().GetField(
                            "m_main",
                            BindingFlags.NonPublic | BindingFlags.Instance);

                        if (mainField != null)
                        {
                            var mainValue = mainField.GetValue(current);
                            // A field that is null or of another type does not stop the search;
                            // the walk keeps going to the parent.
                            if (mainValue is IMain main)
                            {
                                return Option.Some(main);
                            }
                        }
                    }
                    catch
                    {
                        // Field not found or not accessible, continue
                    }

                    // Move to parent
                    if (current.HasParent && current.Parent.HasValue)
                    {
                        // Reached only when a parent exists; the loop also ends at the root via
                        // the break below.
                        current = current.Parent.Value;
                        depth++;
                    }
                    else
                    {
                        break;
                    }
                }

                // Reached when the root is hit or the depth limit runs out without a match.
                Log.Warning("[ModSettingsTab] Could not find IMain in parent hierarchy");
                return Option<IMain>.None;
            }
            catch (Exception ex)
            {
                Log.Error($"[ModSettingsTab] Exception while finding IMain: {ex.Message}");
                return Option<IMain>.None;
            }
        }

        private void handleOpenModdedMapEditor()
        {
            try
            {
                // The lookup runs at click time, when the tab is attached to its parents, and not
                // in the constructor, where it has no parents yet.
                var mainOpt = tryGetIMain();
                if (!mainOpt.HasValue)
                {
                    Log.Warning("[ModSettingsTab] Cannot open map editor - IMain not accessible");
                    return;
                }

                var main = mainOpt.Value;

                // Find COIExtended.Core mod by display name or ID
                var coiExtendedMod = main.AvailableThirdPartyMods
                    .FirstOrDefault(m => m.Manifest.DisplayName == "COIExtended.Core" ||
                                         m.Manifest.Id == "COIExtended-Core");

                // The editor is opened only if the mod appears among the available third-party
                // mods, matched by display name or by id.
                if (coiExtendedMod == null)
                {
                    Log.Warning("[ModSettingsTab] COIExtended.Core mod not found!");
                    return;
                }

                // The order matters: the flag is set first, then injection is prepared, then the
                // editor starts. If either later call throws, the catch below clears the flag
                // again.
                Log.Info("[ModSettingsTab] Opening modded map editor");

                // Set flag to activate patches
                MapEditorModPersistencePatch.IsModdedMapEditorActive = true;

                // Prepare mod injection system
                MapEditorModPersistencePatch.PrepareModInjection(main);

                // Load all mods
                ImmutableArray<LoadedModData> allMods = main.LoadedMods.ToImmutableArray();

                // Start map editor with all mods for resource loading
                main.StartMapEditor(ImmutableArray<IConfig>.Empty, allMods);
            }
            catch (Exception ex)
            {
                Log.Error($"[ModSettingsTab] Failed: {ex.Message}");
                Log.Error($"[ModSettingsTab] Stack: {ex.StackTrace}");
                // Clears the flag set before the failure, so the patches that check it are not
                // left active when no editor started.
                MapEditorModPersistencePatch.IsModdedMapEditorActive = false;
            }
        }

        private void update()
        {
            // The page shows the current values, which its controls edit.
            Dict<string, IModSetting> currentSettings = m_settingsDb.CurrentSettings;

            // Only ModProperty values take part; other IModSetting entries in the dictionary are
            // not shown. Groups are sorted by category name with the default string ordering.
            // Within a group, items keep the dictionary's enumeration order.
            var groupedSettings = from s in currentSettings.Values.OfType<ModProperty>()
                                  group s by s.SettingsCategory into g
                                  orderby g.Key
                                  select g;
            
            // Create 3 columns for masonry layout
            Column[] columns = new Column[3];
            // Each of the three columns takes a third of the row's width, stretching its sections
            // horizontally.
            for (int i = 0; i < 3; i++)
            {
                columns[i] = new Column(SECTION_GAP)
                    .Add(c => c.Fill().AlignItemsStretch().Width(33.Percent()));
            }

            // Distribute category sections across columns in round-robin fashion
            int currentColumn = 0;
            foreach (var categoryGroup in groupedSettings)
            {
                // Each section receives its category's items as a list, in group order.
                var sectionContent = CreateCategorySection(categoryGroup.Key, categoryGroup.ToList());
                columns[currentColumn].Add(sectionContent);
                // Round-robin placement: with five categories A to E in sorted order, they go to
                // columns 0, 1, 2, 0, 1, so column 0 holds A and D, and column 2 holds only C.
                currentColumn = (currentColumn + 1) % 3;
            }

            // Set layout for the main column container
            this.AlignItemsStretch().Padding(1.pt());
            
            // Create the main layout with 3 columns + button
            this.SetChildren(
                new Row(6.pt())
                    .Add(c => c.Fill().AlignItemsStretch())
                    .Add(columns[0])
                    .Add(columns[1])
                    .Add(columns[2]),
                new ButtonText("Open Modded Map Editor".AsLoc(), handleOpenModdedMapEditor)
                    .Enabled(!m_gameWasLoaded)
                    .AlignSelfCenter()
                    .MaxWidth(20.Percent())
                    .MarginTop(4.pt())
                    .Tooltip("Will load assets when you press button, takes a minute!".AsLoc())
            );
        }

        private UiComponent CreateCategorySection(string category, List<ModProperty> settings)
        {
            // Sections built from a group are never empty, but a null or empty category name still
            // lands here and yields a blank component in that column slot.
            if (string.IsNullOrEmpty(category) || settings == null || settings.Count == 0)
            {
                Log.Error($"[ModSettingsTab] Invalid category '{category}' or empty settings list.");
                return new UiComponent();
            }

            // The array matches the settings' size, so each control keeps its setting's position.
            // A setting with no inner value gets an empty placeholder.
            var settingControls = new UiComponent[settings.Count];
            for (int i = 0; i < settings.Count; i++)
            {
                var property = settings[i];
                var innerSetting = property.InnerSetting;
                if (innerSetting == null)
                {
                    Log.Warning($"[ModSettingsTab] Setting '{property.Name}' has null InnerSetting; skipping.");
                    settingControls[i] = new UiComponent();
                    continue;
                }

                settingControls[i] = createSettingControl(property, innerSetting);
            }

            // The title's negative left margin cancels the column's 4pt left padding, so titles
            // sit flush while the controls under them are indented.
            return new Column(2.pt())
                .Add(c => c.AlignItemsStretch().PaddingLeft(4.pt()))
                .Add(new Title(category.AsLoc()).MarginLeft(-4.pt()))
                .Add(settingControls);
        }

        private UiComponent createSettingControl(ModProperty modProperty, IModSetting innerSetting)
        {
            // Cases are tried top to bottom, so the first type that matches decides the control.
            // Unknown types get a plain label that cannot be edited.
            switch (innerSetting)
            {
                case ModSettingBool boolSetting:
                    return CreateBoolToggleForSetting(modProperty, boolSetting);
                case ModSettingInt intSetting:
                    return CreateIntFieldForSetting(modProperty, intSetting);
                case ModSettingFloat floatSetting:
                    return CreateFloatFieldForSetting(modProperty, floatSetting);
                case ModSettingProduct productSetting:
                    return CreateProductDropdownForSetting(modProperty, productSetting);
                case ModSettingDropdown dropdownSetting:
                    return CreateDropdownForSetting(modProperty, dropdownSetting);
                default:
                    Log.Warning($"[ModSettingsTab] Unsupported inner setting type '{innerSetting.GetType().Name}' for setting '{modProperty.Name}'.");
                    return new Label("Unsupported setting type".AsLoc());
            }
        }

        /// <summary>
        /// A checkbox-style toggle labeled from the setting's id; each change is saved at once.
        /// </summary>
        private UiComponent CreateBoolToggleForSetting(ModProperty modProperty, ModSettingBool boolSetting)
        {
            var toggle = new Toggle()
                .Label(boolSetting.Name.FromModSettingId().AsLoc())
                .Value(boolSetting.Value)
                .Tooltip(boolSetting.Description.AsLoc());

            // The same lock rule is used by every control builder: locked only when a game is
            // loaded and the setting may not change during a game. A locked control gets no change
            // handler at all.
            if (m_gameWasLoaded && !modProperty.ChangeDuringGame)
            {
                toggle.Enabled(false);
            }
            else
            {
                toggle.OnValueChanged(value =>
                {
                    // The new ModProperty keeps the original category and ChangeDuringGame flag,
                    // so only the inner value changes in the database.
                    var updatedProperty = new ModProperty(boolSetting.SetValue(value), modProperty.SettingsCategory, modProperty.ChangeDuringGame);
                    m_settingsDb.UpdateSetting(updatedProperty);
                    Log.Info($"[ModSettingsTab] Updated bool setting '{boolSetting.Name}' to {value}.");
                });
            }

            return toggle;
        }

        private UiComponent CreateIntFieldForSetting(ModProperty modProperty, ModSettingInt intSetting)
        {
            // An integer input, restricted to numeric characters, whose text is checked when its
            // value changes.
            var input = new TextField()
                .Label(intSetting.Name.FromModSettingId().AsLoc())
                .Text(intSetting.Value.ToString())
                .Tooltip(intSetting.Description.AsLoc())
                .LabelWidth(LABEL_WIDTH)
                .NumericOnly()
                .SelectAllOnFocus()
                .ForFieldSetMaxWidth(150.px());

            if (m_gameWasLoaded && !modProperty.ChangeDuringGame)
            {
                input.Enabled(false);
            }
            else
            {
                input.OnValueChanged(value =>
                {
                    // Worked case: with range 1 to 10, typing 15 parses but fails the range check,
                    // and the text goes back to the last value accepted. Non-numeric or empty text
                    // fails TryParse and is reverted the same way.
                    if (int.TryParse(value, out int result))
                    {
                        if (intSetting.HasRange && (result < intSetting.MinValue || result > intSetting.MaxValue))
                        {
                            // The revert shows the value last accepted.
                            input.Text(intSetting.Value.ToString());
                            Log.Warning($"[ModSettingsTab] Value {result} for setting '{intSetting.Name}' is out of range [{intSetting.MinValue}, {intSetting.MaxValue}].");
                        }
                        else
                        {
                            // Reassigning the captured local makes later reverts and later edits
                            // start from this accepted value rather than the one the control was
                            // built with.
                            intSetting = intSetting.SetValue(result);
                            var updatedProperty = new ModProperty(intSetting, modProperty.SettingsCategory, modProperty.ChangeDuringGame);
                            m_settingsDb.UpdateSetting(updatedProperty);
                            Log.Info($"[ModSettingsTab] Updated int setting '{intSetting.Name}' to {result}.");
                        }
                    }
                    else
                    {
                        input.Text(intSetting.Value.ToString());
                        Log.Warning($"[ModSettingsTab] Invalid integer input '{value}' for setting '{intSetting.Name}'.");
                    }
                });
            }

            return input;
        }

        private UiComponent CreateFloatFieldForSetting(ModProperty modProperty, ModSettingFloat floatSetting)
        {
            var input = new TextField()
                .Label(floatSetting.Name.FromModSettingId().AsLoc())
                .Text(floatSetting.Value.ToString("F2", CultureInfo.InvariantCulture))
                .Tooltip(floatSetting.Description.AsLoc())
                .LabelWidth(LABEL_WIDTH)
                .SelectAllOnFocus()
                .ForFieldSetMaxWidth(150.px());
            // Only digits, '.' and '-' can be typed, so commas and exponents are blocked. Text
            // such as "1.2.3" can still be entered and is caught by the parse.
            input.OnValidateInput(c => char.IsDigit(c) || c == '.' || c == '-');

            if (m_gameWasLoaded && !modProperty.ChangeDuringGame)
            {
                input.Enabled(false);
            }
            else
            {
                input.OnValueChanged(value =>
                {
                    // Parsed with the invariant culture to match the '.' format used for display.
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result))
                    {
                        if (floatSetting.HasRange && (result < floatSetting.MinValue || result > floatSetting.MaxValue))
                        {
                            input.Text(floatSetting.Value.ToString("F2", CultureInfo.InvariantCulture));
                            Log.Warning($"[ModSettingsTab] Value {result} for setting '{floatSetting.Name}' is out of range [{floatSetting.MinValue}, {floatSetting.MaxValue}].");
                        }
                        else
                        {
                            // As in the int field, the captured setting is replaced so reverts
                            // show the latest accepted value.
                            floatSetting = floatSetting.SetValue(result);
                            var updatedProperty = new ModProperty(floatSetting, modProperty.SettingsCategory, modProperty.ChangeDuringGame);
                            m_settingsDb.UpdateSetting(updatedProperty);
                            Log.Info($"[ModSettingsTab] Updated float setting '{floatSetting.Name}' to {result}.");
                        }
                    }
                    else
                    {
                        input.Text(floatSetting.Value.ToString("F2", CultureInfo.InvariantCulture));
                        Log.Warning($"[ModSettingsTab] Invalid float input '{value}' for setting '{floatSetting.Name}'.");
                    }
                });
            }

            return input;
        }

        private UiComponent CreateProductDropdownForSetting(ModProperty modProperty, ModSettingProduct productSetting)
        {
            // Options are product ids as strings. With no valid-value list, the only option is the
            // current value, and the handler below then rejects every change.
            var productIds = productSetting.HasValidValues 
                ? productSetting.ValidValues.Select(v => v.ToString()).ToLyst()
                : new Lyst<string> { productSetting.Value.ToString() };

            var dropdown = new Dropdown<string>(
                (option, index, isInDropdown) => new Label(option.AsLoc())
            )
                .Label(productSetting.Name.FromModSettingId().AsLoc())
                .SetOptions(productIds)
                .SetValue(productSetting.Value.ToString(), notify: false)
                .Tooltip(productSetting.Description.AsLoc())
                .LabelWidth(LABEL_WIDTH);

            if (m_gameWasLoaded && !modProperty.ChangeDuringGame)
            {
                dropdown.Enabled(false);
            }
            else
            {
                dropdown.OnValueChanged((value, index) =>
                {
                    // The selected string is mapped back to the first valid value whose string
                    // form matches it.
                    if (productSetting.HasValidValues && 
                        productSetting.ValidValues.Any(v => v.ToString() == value))
                    {
                        var selectedId = productSetting.ValidValues.First(v => v.ToString() == value);
                        var updatedProperty = new ModProperty(productSetting.SetValue(selectedId), modProperty.SettingsCategory, modProperty.ChangeDuringGame);
                        m_settingsDb.UpdateSetting(updatedProperty);
                        Log.Info($"[ModSettingsTab] Updated product setting '{productSetting.Name}' to {value}.");
                    }
                    else
                    {
                        // Reverts the selection to the stored value without notifying, so the
                        // revert does not call this handler again.
                        dropdown.SetValue(productSetting.Value.ToString(), notify: false);
                        Log.Warning($"[ModSettingsTab] Invalid product value '{value}' for setting '{productSetting.Name}'.");
                    }
                });
            }

            return dropdown;
        }

        private UiComponent CreateDropdownForSetting(ModProperty modProperty, ModSettingDropdown dropdownSetting)
        {
            // Convert ImmutableArray<string> to Lyst<string> for dropdown
            var optionsLyst = dropdownSetting.Options.ToLyst();

            var dropdown = new Dropdown<string>(
                (option, index, isInDropdown) => new Label(option.AsLoc())
            )
                .Label(dropdownSetting.Name.FromModSettingId().AsLoc())
                .SetOptions(optionsLyst)
                .SetValue(dropdownSetting.Options[dropdownSetting.Value], notify: false)
                .Tooltip(dropdownSetting.Description.AsLoc())
                .LabelWidth(LABEL_WIDTH);

            if (m_gameWasLoaded && !modProperty.ChangeDuringGame)
            {
                dropdown.Enabled(false);
            }
            else
            {
                dropdown.OnValueChanged((value, index) =>
                {
                    // Only an index inside the option list is accepted. The stored value is the
                    // index, not the option text.
                    if (dropdownSetting.HasOptions && index >= 0 && index < dropdownSetting.Options.Length)
                    {
                        // The ModProperty keeps its category and ChangeDuringGame flag, as in the
                        // other setting types.
                        var updatedProperty = new ModProperty(dropdownSetting.SetValue(index), modProperty.SettingsCategory, modProperty.ChangeDuringGame);
                        m_settingsDb.UpdateSetting(updatedProperty);
                        Log.Info($"[ModSettingsTab] Updated dropdown setting '{dropdownSetting.Name}' to index {index} ({value}).");
                    }
                    else
                    {
                        // On a bad index the selection goes back to the stored option without
                        // notifying.
                        dropdown.SetValue(dropdownSetting.Options[dropdownSetting.Value], notify: false);
                        Log.Warning($"[ModSettingsTab] Invalid dropdown index '{index}' for setting '{dropdownSetting.Name}'.");
                    }
                });
            }

            return dropdown;
        }
    }
}
