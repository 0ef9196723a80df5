/*
 * Builds the inspector window for a satellite control center entity. The window has a network
 * overview of summed figures, a scrollable list with one collapsed panel per SatelliteType, and an
 * empty-state panel. All widgets are created once in the constructor. Live values come from
 * observers that read the satellites manager or the inspected Entity. User actions are not applied
 * directly: they are scheduled as input commands that carry the entity id and the satellite type.
 * The constructor also writes this class into the inspectors manager's private type map, so
 * selecting the entity opens this inspector.
 */
using System;
using System.Linq;
using System.Reflection;
using COIExtended.Core.Space;
using HarmonyLib;
using Mafi;
using Mafi.Collections;
using Mafi.Core.Syncers;
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter
{
    /// <summary>
    /// The attribute registers the class under its own type with the dependency container, which
    /// supplies the three constructor arguments.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class SatelliteControlCenterInspector : BaseInspector<SatelliteControlCenter>
    {
        /// <summary>
        /// Every read of this field goes through ?., so a null manager shows zeros and empty states
        /// instead of throwing.
        /// </summary>
        private readonly SatellitesManager m_satellitesManager;

        /// <summary>
        /// Everything is built here in a fixed order: the base is initialised first, then the type
        /// registration, then the overview, inventory and empty-state panels are added one after
        /// another.
        /// </summary>
        public SatelliteControlCenterInspector(
            UiContext context,
            InspectorsManager inspectorsManager,
            SatellitesManager satellitesManager
            ) : base(context)
        {
            // Stored before any observer is created, because every observer lambda below reads
            // this field.
            m_satellitesManager = satellitesManager;

            // register this inspector as the implementation used for the entity type
            FieldInfo field = AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes");
            // The private field is found by its name string, so a renamed field makes
            // AccessTools.Field return null and this GetValue call throws.
            Dict<Type, Type> inspectorsImplTypes = (Dict<Type, Type>)field.GetValue(inspectorsManager);
            // Maps the entity type to this inspector type, so the manager picks this class when a
            // SatelliteControlCenter is inspected.
            inspectorsImplTypes[typeof(SatelliteControlCenter)]
                = typeof(SatelliteControlCenterInspector);

            // Fixed width of 750 px; the height follows the content.
            WindowSize(750.px(), Px.Auto);

            // Observe SatelliteControlCenter activation state for status display
            this.Observe(() => Entity?.IsActive ?? false)
                .Do(isActive =>
                {
                    // Entity being null reads as false through the ?? fallback, so no selection
                    // shows Offline rather than Operational.
                    if (isActive)
                    {
                        Status.As("Operational".AsLoc(), DisplayState.Green);
                    }
                    else
                    {
                        Status.As("Offline".AsLoc(), DisplayState.Neutral);
                    }
                });

            // These displays are kept in locals so the observers further down can push new values
            // into them after the layout holding them is built.
            var totalSatsDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Products.svg");
            var networkHealthDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Health.svg");
            var totalPowerDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Power.svg");
            var totalComputingDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Computing128.png");
            var allocatedPowerDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Electricity.svg");
            var allocatedComputingDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Computing128.png");
            // The two receiver totals use large plain displays; their icons sit beside their
            // labels in the layout instead.
            var totalReceiversDisplay = new Display().Large();
            var activeReceiversDisplay = new Display().Large();

            // Network Overview Panel: capacity row, divider, allocation and receivers row
            var satelliteDataGrid = new UiComponent[]
            {
                new Column(2.pt())
                    .Children(
                        new Row(2.pt())
                            .JustifyItemsSpaceAround()
                            .Children(
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Label(Tr.TotalSatellites).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10),
                                        totalSatsDisplay),
                                new VerticalDivider(),
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Label(Tr.NetworkHealth).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10),
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Children(
                                                networkHealthDisplay,
                                                new Label("%".AsLoc()).FontSize(10))),
                                new VerticalDivider(),
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Label(Tr.TotalPowerGeneration).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10),
                                        totalPowerDisplay),
                                new VerticalDivider(),
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Label(Tr.TotalComputingGeneration).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10),
                                        totalComputingDisplay)),
                        new HorizontalDivider(),
                        new Row(2.pt())
                            .JustifyItemsSpaceAround()
                            .Children(
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Label(Tr.TotalPowerAllocated).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10),
                                        allocatedPowerDisplay),
                                new VerticalDivider(),
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Label(Tr.TotalComputingAllocated).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10),
                                        allocatedComputingDisplay),
                                new VerticalDivider(),
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Connect128.png").Size(16.px()),
                                                new Label(Tr.TotalReceivers).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10)),
                                        totalReceiversDisplay),
                                new VerticalDivider(),
                                new Column(1.pt())
                                    .AlignItemsCenter()
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Checkmark-v2.svg").Size(16.px()),
                                                new Label(Tr.ActiveReceivers).Class(Mafi.Unity.UiToolkit.Cls.bold).FontSize(10)),
                                        activeReceiversDisplay)))
            };

            // The panel is added to the window first and then given its title through the returned
            // reference.
            var networkOverviewPanel = this.AddPanelWithHeader(satelliteDataGrid);
            networkOverviewPanel.Title(Tr.NetworkOverview);

            // Green only while at least one satellite exists; zero satellites, or no manager,
            // shows neutral.
            this.Observe(() => m_satellitesManager?.TotalSatellites ?? 0)
                .Do(total =>
                {
                    totalSatsDisplay.Value(total.ToString().AsLoc());
                    totalSatsDisplay.SetState(total > 0 ? DisplayState.Green : DisplayState.Neutral);
                });

            // Health is read as a fraction, and the "%" sign is a separate label next to the
            // number.
            this.Observe(() => m_satellitesManager?.NetworkHealth ?? 0f)
                .Do(health =>
                {
                    // Scales to a whole percent, e.g. 0.756 gives 75.6, which rounds to 76.
                    var healthPercent = (health * 100f).RoundToInt();
                    networkHealthDisplay.Value(healthPercent.ToString().AsLoc());
                    // The thresholds are strict: 0.76 is green, exactly 0.75 is yellow, exactly
                    // 0.5 is red, and anything at or below 0.5 is red.
                    var healthColor = health > 0.75f ? DisplayState.Green :
                                     health > 0.5f ? DisplayState.Yellow : DisplayState.Red;
                    networkHealthDisplay.SetState(healthColor);
                });

            // Power and computing capacity are shown in their own formats; neither changes the
            // display colour.
            this.Observe(() => m_satellitesManager?.TotalPowerOutput ?? Electricity.Zero)
                .Do(power =>
                {
                    totalPowerDisplay.Value(power.Format());
                });

            this.Observe(() => m_satellitesManager?.TotalComputingOutput ?? Computing.Zero)
                .Do(computing =>
                {
                    totalComputingDisplay.Value(computing.Format());
                });

            // The allocation totals are recomputed on every observation by looping over all
            // satellite types in the helper methods below.
            this.Observe(() => CalculateTotalAllocatedPower())
                .Do(allocated =>
                {
                    allocatedPowerDisplay.Value(allocated.Format());
                });

            this.Observe(() => CalculateTotalAllocatedComputing())
                .Do(allocated =>
                {
                    allocatedComputingDisplay.Value(allocated.Format());
                });

            // Receiver totals add up the per-type counts, so they match the sum of the per-type
            // "aligned/total" displays.
            this.Observe(() => CalculateTotalReceivers())
                .Do(total =>
                {
                    totalReceiversDisplay.Value(total.ToString().AsLoc());
                });

            this.Observe(() => CalculateTotalActiveReceivers())
                .Do(active =>
                {
                    activeReceiversDisplay.Value(active.ToString().AsLoc());
                });


            // Caps the list height at 500 px, so panels for many types, or several expanded ones,
            // scroll instead of stretching the window.
            var satelliteTypePanelsColumn = new ScrollColumn()
                .Gap(2.pt())
                .MaxHeight(500.px());

            // Per-type satellite statistics
            foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType)))
            {
                // Capture type for closure
                var capturedType = type;

                // Create per-type control widgets

                var storedDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Import128.png");
                // The stored, deployed and target displays for this type get their values from
                // ObserveValue bindings made after the panel is built.
                var deployedDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/Export128.png");
                var targetDisplay = new DisplayWithIcon(iconPath: "Assets/Unity/UserInterface/General/FocusPoint.svg");
                // The branch below places only one pair in the panel: the computing pair for
                // Supercomputer, the power pair for every other type.
                var powerDisplay = new Display();
                var computingDisplay = new Display();
                var typeAllocatedPowerDisplay = new Display();
                var typeAllocatedComputingDisplay = new Display();
                // One receivers display serves both branches of the metrics row, so it is bound
                // once whatever the type.
                var receiversDisplay = new Display();

                var deployAllBtn = new ButtonIconText(
                    Mafi.Unity.UiToolkit.Library.Button.General,
                    "Assets/Unity/UserInterface/General/Unpause.svg",
                    Tr.DeployAll)
                    .OnClick(() =>
                    {
                        // Clicks with no entity selected do nothing.
                        if (Entity != null)
                        {
                            // The count is read at click time, so the command asks for exactly the
                            // number stored at that moment.
                            int stored = m_satellitesManager?.GetStoredCount(capturedType) ?? 0;
                            // With zero stored, no command is sent; the button is also disabled in
                            // that case by the stored-count observer further down.
                            if (stored > 0)
                            {
                                // The deploy request goes through the input scheduler with the
                                // entity id, not as a direct call on the entity or the manager.
                                Context.InputScheduler.ScheduleInputCmd(
                                    new SatelliteControlCenterDeploySatellitesCmd(Entity.Id, capturedType, stored));
                            }
                        }
                    })
                    .Tooltip("Deploy all stored satellites of this type".AsLoc());

                // Acts as a toggle: each click asks for the opposite of the current per-type
                // auto-deploy flag.
                var autoDeployBtn = new ButtonIconText(
                    Mafi.Unity.UiToolkit.Library.Button.General,
                    "Assets/Unity/UserInterface/General/Checkmark-v2.svg",
                    Tr.AutoDeploy)
                    .OnClick(() =>
                    {
                        if (Entity != null)
                        {
                            // The current flag is read from the entity so that the command carries
                            // the negated value.
                            bool currentState = Entity.GetAutoDeployEnabled(capturedType);
                            Context.InputScheduler.ScheduleInputCmd(
                                new SatelliteControlCenterSetAutoDeployCmd(Entity.Id, capturedType, !currentState));
                        }
                    })
                    .Tooltip(Tr.AutoDeployTooltip);

                // Observe auto-deploy state for button styling
                this.Observe(() => Entity?.GetAutoDeployEnabled(capturedType) ?? false)
                    .Do(enabled =>
                    {
                        // The button's pressed look comes from the entity's flag, not from the
                        // click, so it changes only once the flag itself reads true.
                        if (enabled)
                        {
                            // Adding the primary class marks auto-deploy as on; removing it shows
                            // the plain button style.
                            autoDeployBtn.Class(Mafi.Unity.UiToolkit.Cls.btn_primary);
                        }
                        else
                        {
                            autoDeployBtn.ClassRemove(Mafi.Unity.UiToolkit.Cls.btn_primary);
                        }
                    });

                // Per-type collapsable panel
                var typePanel = new PanelWithHeader();

                // Type-specific metrics row
                // Supercomputer shows: Max Computing/Allocated/Receivers
                // Other types show: Max Power/Allocated/Receivers

                var typeMetricsRow = (
                    type == SatelliteType.Supercomputer ?
                        new Row(2.pt())
                            .JustifyItemsSpaceBetween()
                            .Children(
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Computing128.png").Size(16.px()),
                                                new Label(Tr.MaxComputing).FontSize(10)
                                                    .Tooltip("Maximum computing power from this satellite type".AsLoc())),
                                        computingDisplay),
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Tick128.png").Size(16.px()),
                                                new Label(Tr.Allocated).FontSize(10)
                                                    .Tooltip("Currently allocated computing power".AsLoc())),
                                        typeAllocatedComputingDisplay
                                    ),
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Connect128.png").Size(16.px()),
                                                new Label(Tr.Receivers).FontSize(10)
                                                    .Tooltip("Active receivers / Total receivers".AsLoc())),
                                        receiversDisplay
                )
                            )
                        : new Row(2.pt())
                            .JustifyItemsSpaceBetween()
                            .Children(
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Power.svg").Size(16.px()),
                                                new Label(Tr.MaxPower).FontSize(10)
                                                    .Tooltip("Maximum power from this satellite type".AsLoc())),
                                        powerDisplay
                                ),
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Tick128.png").Size(16.px()),
                                                new Label(Tr.Allocated).FontSize(10)
                                                    .Tooltip("Currently allocated power".AsLoc())),
                                        typeAllocatedPowerDisplay
                                    ),
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Connect128.png").Size(16.px()),
                                                new Label(Tr.Receivers).FontSize(10)
                                                    .Tooltip("Active receivers / Total receivers".AsLoc())),
                                        receiversDisplay)
                    )
                );

                // Fill panel body
                typePanel
                    .BodyAdd(
                    new UiComponent[]
                    {
                        // Header row with metrics
                        new Row(2.pt())
                            .JustifyItemsSpaceBetween()
                                .Children(
                                    new Column(1.pt())
                                        .AlignItemsCenter()
                                        .Children(
                                            new Label(Tr.Stored).FontSize(10)
                                                .Tooltip("Satellites at space station (not active)".AsLoc()),
                                            storedDisplay
                                    ),
                                    new Column(1.pt())
                                        .AlignItemsCenter()
                                        .Children(
                                            new Label(Tr.Deployed).FontSize(10)
                                                .Tooltip("Satellites deployed to network (active)".AsLoc()),
                                            deployedDisplay
                                    ),
                                    new Column(1.pt())
                                        .AlignItemsCenter()
                                            .Children(
                                                new Label(Tr.Target).FontSize(10)
                                                    .Tooltip("Target deployed count".AsLoc()),
                                                targetDisplay
                                                )
                                        ),
                        new HorizontalDivider(),
                        new Row(2.pt())
                            .AlignItemsCenter()
                            .Gap(2.pt())
                            .Children(
                                new Icon("Assets/Unity/UserInterface/General/Configure.svg").Small(),
                                new Label("Set Target:".AsLoc()).MinWidth(70.px()).FontSize(10),
                                new TextField()
                                    .ForFieldSetMaxWidth(100.px())
                                    .ObserveValue(
                                        () =>
                                        {
                                            // The field shows the entity's current target, or 0
                                            // when no entity is selected.
                                            int target = Entity?.GetTargetCount(capturedType) ?? 0;
                                            return target.ToString().AsLoc();
                                        })
                                    .OnEditEnd(value =>
                                    {
                                        // Input that is not a whole number, or does not fit an int
                                        // (e.g. "abc" or "99999999999"), fails TryParse and is
                                        // dropped without sending a command.
                                        if (Entity != null && Int32.TryParse(value, out int target))
                                        {
                                            // Parsed values are clamped into 0–10000, so "-5" is
                                            // sent as 0 and "20000" as 10000.
                                            target = target.Clamp(0, 10000);
                                            // Sent when editing ends; the shown text then updates
                                            // through the ObserveValue binding above once the
                                            // entity reports the new target.
                                            Context.InputScheduler.ScheduleInputCmd(
                                                new SatelliteControlCenterSetTargetCmd(Entity.Id, capturedType, target));
                                        }
                                    })
                                    .Tooltip("Enter desired deployed satellite count and press ENTER".AsLoc()),
                                deployAllBtn,
                                autoDeployBtn),
                        new HorizontalDivider(),
                        typeMetricsRow,
                        new Row(2.pt())
                            .JustifyItemsSpaceBetween()
                                .Children(
                                new Column(1.pt())
                                    .Children(
                                        new Row(1.pt())
                                            .AlignItemsCenter()
                                            .Gap(1.pt())
                                            .Children(
                                                new Icon("Assets/Unity/UserInterface/General/Warning-v2.svg").Size(16.px()),
                                                new Label(Tr.FailureRate).FontSize(10).
                                                Tooltip("Average satellites lost per month".AsLoc())),
                                        new Label($"{SatellitesConstants.HOURLY_FAILURE_RATE * 24f * 30f * 100f:F3}%".AsLoc()).FontSize(10)
                                ),
                                    new Column(1.pt())
                                        .Children(
                                            new Row(1.pt())
                                                .AlignItemsCenter()
                                                .Gap(1.pt())
                                                .Children(
                                                    new Icon("Assets/Unity/UserInterface/General/Health.svg").Size(16.px()),
                                                    new Label(Tr.HealthImpact).FontSize(10).
                                                    Tooltip("Network health loss per lost satellite".AsLoc())),
                                            new Label($"{SatellitesConstants.HEALTH_LOSS_PER_SATELLITE * 100f:F2}%".AsLoc()).FontSize(10)
                                        )
                                )
                    });
                

                // Reactive bindings - use capturedType in closure
                storedDisplay.ObserveValue(() =>
                {
                    // The failure-rate and health-impact labels in the body are fixed text
                    // formatted once from SatellitesConstants. The monthly rate is the hourly rate
                    // × 24 × 30 × 100 with three decimals, so an hourly 0.0001 shows 7.200%. The
                    // bindings from here on are live instead: each lambda is re-read and turned
                    // into localized text.
                    int stored = m_satellitesManager?.GetStoredCount(capturedType) ?? 0;
                    return stored.ToString().AsLoc();
                });

                // The deployed count comes from the manager, while the target comes from the
                // entity, so the two can differ until deployment catches up.
                deployedDisplay.ObserveValue(() =>
                {
                    int deployed = m_satellitesManager?.GetDeployedCount(capturedType) ?? 0;
                    return deployed.ToString().AsLoc();
                });

                // The target display and the text field read the same GetTargetCount value.
                targetDisplay.ObserveValue(() =>
                {
                    int target = Entity?.GetTargetCount(capturedType) ?? 0;
                    return target.ToString().AsLoc();
                });

                // Binds only the pair that the metrics row actually placed for this type:
                // computing for Supercomputer, power otherwise.
                if (type == SatelliteType.Supercomputer)
                {
                    // Available and allocated computing are both per type and fall back to
                    // Computing.Zero with no manager.
                    computingDisplay.ObserveValue(() =>
                    {
                        Computing computing = m_satellitesManager?.GetAvailableComputingForType(capturedType) ?? Computing.Zero;
                        return computing.Format();
                    });

                    typeAllocatedComputingDisplay.ObserveValue(() =>
                    {
                        Computing computing = m_satellitesManager?.GetAllocatedComputingForType(capturedType) ?? Computing.Zero;
                        return computing.Format();
                    });
                }
                else
                {
                    // Available and allocated power are both per type and fall back to
                    // Electricity.Zero with no manager.
                    powerDisplay.ObserveValue(() =>
                    {
                        Electricity power = m_satellitesManager?.GetAvailablePowerForType(capturedType) ?? Electricity.Zero;
                        return power.Format();
                    });

                    typeAllocatedPowerDisplay.ObserveValue(() =>
                    {
                        Electricity power = m_satellitesManager?.GetAllocatedPowerForType(capturedType) ?? Electricity.Zero;
                        return power.Format();
                    });
                }

                // Shown as aligned over total, e.g. 3 aligned of 5 receivers reads "3/5".
                receiversDisplay.ObserveValue(() =>
                {
                    int aligned = m_satellitesManager?.GetAlignedReceiverCount(capturedType) ?? 0;
                    int total = m_satellitesManager?.GetReceiverCount(capturedType) ?? 0;
                    return $"{aligned}/{total}".AsLoc();
                });

                // Keeps Deploy All enabled only while this type has stored satellites, matching
                // the click-time check above.
                this.Observe(() => m_satellitesManager?.GetStoredCount(capturedType) ?? 0)
                    .Do(stored =>
                    {
                        deployAllBtn.Enabled(stored > 0);
                    });


                // The panel title uses the readable name from GetSatelliteTypeName and falls back
                // to the enum name for values it does not list.
                typePanel.Title(GetSatelliteTypeName(type).AsLoc());
                // Every type panel starts collapsed, so the inventory opens as a list of titles.
                typePanel.Collapsed(true);

                // The panels are added in the order Enum.GetValues returns the types.
                satelliteTypePanelsColumn.Add(typePanel);
            }


            // The scroll column is wrapped in a panel with a header, so the whole inventory sits
            // under one title and tooltip.
            var satelliteTypesPanel = this.AddPanelWithHeader(new UiComponent[] { satelliteTypePanelsColumn });
            satelliteTypesPanel.Title(Tr.SatelliteInventory, Tr.SatelliteInventoryTooltip);


            // Empty state message
            var emptyStateRow = new Row(2.pt())
                .JustifyItemsCenter()
                .AlignItemsCenter()
                .Gap(2.pt())
                .Children(
                    new Icon("Assets/Unity/UserInterface/General/Empty128.png").Size(32.px()),
                    new Label(Tr.NoSatellites).Class(Mafi.Unity.UiToolkit.Cls.bold));

            // The prompt row is a second row shown together with the empty-state message.
            var promptRow = new Row(2.pt())
                .JustifyItemsCenter()
                .AlignItemsCenter()
                .Gap(2.pt())
                .Children(
                    new Icon("Assets/Unity/UserInterface/General/Export128.png").Size(24.px()),
                    new Label(Tr.LaunchRocketsPrompt).FontSize(10).Color(Mafi.Unity.UiToolkit.Theme.PrimaryColor));


            // This is a separate observer on the same total as the overview, used only to toggle
            // the empty-state rows.
            this.Observe(() => m_satellitesManager?.TotalSatellites ?? 0)
                .Do(total =>
                {
                    // Both rows appear only when the total is exactly 0; one satellite anywhere
                    // hides them.
                    bool isEmpty = total == 0;
                    emptyStateRow.Visible(isEmpty);
                    promptRow.Visible(isEmpty);
                });

            // Added last, so the empty-state rows follow the overview and inventory panels.
            AddPanel(new UiComponent[] { emptyStateRow, promptRow });
        }

        /// <summary>
        /// Calculates total allocated power across all satellite types.
        /// </summary>
        private Electricity CalculateTotalAllocatedPower()
        {
            // The sum is kept as a raw int through the Value of each Electricity and wrapped back
            // into Electricity at the end.
            int total = 0;
            foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType)))
            {
                // Supercomputer satellites are skipped because their allocation is counted as
                // computing, not power.
                if (type == SatelliteType.Supercomputer)
                {
                    continue;
                }
                // E.g. 100 allocated on SolarPower plus 50 on Relay gives 150; a null manager adds
                // 0 for every type.
                total += m_satellitesManager?.GetAllocatedPowerForType(type).Value ?? 0;
            }
            // With no manager or no allocation, this returns an Electricity of 0.
            return new Electricity(total);
        }

        /// <summary>
        /// Only the Supercomputer type supplies computing here, so its per-type allocation is the
        /// network total as shown.
        /// </summary>
        private Computing CalculateTotalAllocatedComputing()
        {
            // Returns Computing.Zero when there is no manager.
            return m_satellitesManager?.GetAllocatedComputingForType(SatelliteType.Supercomputer) ?? Computing.Zero;
        }

        /// <summary>
        /// Calculates total receivers across all satellite types.
        /// </summary>
        private int CalculateTotalReceivers()
        {
            // Loops over every SatelliteType, Supercomputer included, since receivers are counted
            // for all types.
            int total = 0;
            foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType)))
            {
                // A null manager adds 0 for each type, giving 0 in total.
                total += m_satellitesManager?.GetReceiverCount(type) ?? 0;
            }
            return total;
        }

        /// <summary>
        /// Calculates total active receivers across all satellite types.
        /// </summary>
        private int CalculateTotalActiveReceivers()
        {
            // Same loop as the total, but it counts only aligned receivers, which the overview
            // labels as active.
            int total = 0;
            foreach (SatelliteType type in Enum.GetValues(typeof(SatelliteType)))
            {
                // This total can never exceed the total receivers only if each per-type aligned
                // count stays within its receiver count.
                total += m_satellitesManager?.GetAlignedReceiverCount(type) ?? 0;
            }
            return total;
        }


        /// <summary>
        /// These names become the titles of the per-type panels; enum values not listed show their
        /// own identifier.
        /// </summary>
        private static string GetSatelliteTypeName(SatelliteType type)
        {
            return type switch
            {
                SatelliteType.SolarPower => "Solar Power Satellites",
                SatelliteType.HighNi => "High-Efficiency Satellites",
                SatelliteType.LaserComm => "Laser Communication Satellites",
                SatelliteType.Supercomputer => "Supercomputer Satellites",
                SatelliteType.Relay => "Relay Satellites",
                _ => type.ToString()
            };
        }

        #region Inspector Lifecycle

        /// <summary>
        /// The base handler runs first; this override only adds a log line with the inspected
        /// entity's id.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();
            // The id prints as empty when Entity is null, because of the null-conditional.
            Log.Info($"SatelliteControlCenterInspector activated for entity {Entity?.Id}");
        }

        /// <summary>
        /// The base handler runs before the log line, the same order as on activation.
        /// </summary>
        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            Log.Info("SatelliteControlCenterInspector deactivated");
        }


        #endregion

        /// <summary>
        /// Holds the localized labels and tooltips used by the layout above, each created once as a
        /// static readonly value.
        /// </summary>
        private static class Tr
        {
            // Inspector title
            public static readonly LocStrFormatted Title =
                "Satellite Control Center".AsLoc();

            /// <summary>
            /// Each tooltip string sits next to the label it belongs to, and both are built the
            /// same way with AsLoc.
            /// </summary>
            public static readonly LocStrFormatted TitleTooltip =
                "Central command for satellite network management and statistics".AsLoc();

            // Panel headers
            public static readonly LocStrFormatted NetworkOverview =
                "Network Overview".AsLoc();
            /// <summary>
            /// The inventory title and its tooltip are passed together to the inventory panel's
            /// Title call.
            /// </summary>
            public static readonly LocStrFormatted SatelliteInventory =
                "Satellite Inventory".AsLoc();
            public static readonly LocStrFormatted SatelliteInventoryTooltip =
                "Manage satellite deployment from storage. Satellites arrive via rocket launches.".AsLoc();

            // Network metrics
            public static readonly LocStrFormatted TotalSatellites =
                "Total Satellites".AsLoc();
            /// <summary>
            /// The "%" unit for network health is a separate label in the layout, not part of this
            /// text.
            /// </summary>
            public static readonly LocStrFormatted NetworkHealth =
                "Network Health".AsLoc();
            public static readonly LocStrFormatted TotalPowerGeneration =
                "Total Power Capacity".AsLoc();
            public static readonly LocStrFormatted TotalComputingGeneration =
                "Total Computing Capacity".AsLoc();
            public static readonly LocStrFormatted TotalPowerAllocated =
                "Total Power Allocated".AsLoc();
            public static readonly LocStrFormatted TotalComputingAllocated =
                "Total Computing Allocated".AsLoc();
            public static readonly LocStrFormatted TotalReceivers =
                "Total Receivers".AsLoc();
            public static readonly LocStrFormatted ActiveReceivers =
                "Active Receivers".AsLoc();

            // Satellite inventory labels
            public static readonly LocStrFormatted Stored =
                "Stored".AsLoc();
            public static readonly LocStrFormatted Deployed =
                "Deployed".AsLoc();
            public static readonly LocStrFormatted Target =
                "Target".AsLoc();
            public static readonly LocStrFormatted MaxPower =
                "Max Power".AsLoc();
            public static readonly LocStrFormatted MaxComputing =
                "Max Computing".AsLoc();
            public static readonly LocStrFormatted Allocated =
                "Allocated".AsLoc();
            public static readonly LocStrFormatted Receivers =
                "Receivers".AsLoc();

            // Action buttons
            public static readonly LocStrFormatted Deploy =
                "Deploy".AsLoc();
            /// <summary>
            /// The deploy and auto-deploy labels are used by the per-type buttons; the auto-deploy
            /// tooltip describes the target-driven behaviour.
            /// </summary>
            public static readonly LocStrFormatted DeployAll =
                "Deploy All".AsLoc();
            public static readonly LocStrFormatted AutoDeploy =
                "Auto-Deploy".AsLoc();
            public static readonly LocStrFormatted AutoDeployTooltip =
                "Automatically deploy satellites to reach target count".AsLoc();
            public static readonly LocStrFormatted FailureRate =
                "Failure Rate".AsLoc();
            public static readonly LocStrFormatted HealthImpact =
                "Health Impact".AsLoc();

            // Empty states
            public static readonly LocStrFormatted NoSatellites =
                "No satellites in orbit or storage".AsLoc();
            /// <summary>
            /// Shown together with NoSatellites only while the satellite total is zero.
            /// </summary>
            public static readonly LocStrFormatted LaunchRocketsPrompt =
                "Launch rockets with satellites to expand network".AsLoc();
        }
    }
}
