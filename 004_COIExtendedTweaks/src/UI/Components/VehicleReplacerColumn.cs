/*
 * Provides a scrolling UI column for creating vehicle replacement tasks and for listing the active
 * and finished ones. The constructor builds the form: pickers for a current and a replacement
 * vehicle prototype, a limit field, and zone, depot and assignee dropdowns. Their selections are
 * kept in the m_selected fields and the two proto fields. Observers rebuild the dropdown options
 * when zones, depots or assignee entities change, and they enable the start button only while the
 * selection is valid. Pressing start schedules an AddVehicleReplacementTaskCmd from the current
 * selections. The selected zone decides the depot list, the assignee list, the vehicle counts and
 * which source prototypes can be picked.
 */
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ReadonlyCollections;
using Mafi.Core;
using Mafi.Core.Buildings.VehicleDepots;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.InputControl;
using Mafi.Core.Maintenance;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Syncers;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.RocketTransporters;
using Mafi.Core.Vehicles.Trucks;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace COIExtended.Tweaks.UI.Components
{
    public partial class VehicleReplacerColumn : ScrollColumn
    {
        /// <summary>
        /// Filter for the vehicles a task targets. With Entity set, it covers that entity's
        /// vehicles. Otherwise UnassignedOnly picks between all vehicles in the zone and only those
        /// with no assignment, as the counts in assigneeDropdownOption show.
        /// </summary>
        public struct AssigneeOption
        {
            public static readonly AssigneeOption ALL;
            public static readonly AssigneeOption UNASSIGNED;

            public Option<IEntityAssignedWithVehicles> Entity;
            public bool UnassignedOnly;

            static AssigneeOption()
            {
                // ALL is the struct's default value, with UnassignedOnly false. UNASSIGNED differs
                // from it only by UnassignedOnly being true.
                ALL = default;
                UNASSIGNED = new AssigneeOption { UnassignedOnly = true };
            }

            /// <summary>
            /// Entity options always keep UnassignedOnly false, so an entity filter never also
            /// narrows to unassigned vehicles.
            /// </summary>
            public AssigneeOption(IEntityAssignedWithVehicles entity)
            {
                Entity = Option.Create(entity);
                UnassignedOnly = false;
            }
        }

        public partial class ReplacementTaskUi : Row
        {
            /// <summary>
            /// Holds the task last passed to Value. Every row's content comes from a Value call,
            /// and the column observers call it again each time the task lists change.
            /// </summary>
            public VehicleReplacementTask Task;
            public Display replacementsDone;
            public StatusDisplay status;

            private readonly VehicleIcon m_currentIcon;
            private readonly VehicleIcon m_replacementIcon;
            private readonly ZoneBadgeCompact m_zoneBadge;
            private readonly Label m_limitLabel;
            private readonly Label m_depotLabel;
            private readonly Label m_assigneeLabel;

            /// <summary>
            /// Fills every label and icon from the task and returns the row itself, so the call can
            /// be chained after AddCached. The depot and assignee labels each take 40 percent of
            /// the width and the limit label takes 10 percent.
            /// </summary>
            public ReplacementTaskUi Value(VehicleReplacementTask task)
            {
                Task = task;
                m_currentIcon.Value(task.CurrentProto, false);
                m_replacementIcon.Value(task.ReplacementProto, false);
                m_zoneBadge.Value(task.LogisticsZone);
                // A task with no depot shows the "any depot" text, the same fallback that
                // depotDropdownOption uses.
                m_depotLabel.Value(task.VehicleDepot.ValueOrNull?.GetTitle()?.AsLoc()
                                      ?? Tr.VehiclesReplacer__DepotAny)
                                  .MinWidth(40.Percent())
                                  .MaxWidth(40.Percent());
                // Without an assignee entity, the label shows the Unassigned or All filter text
                // according to the task's UnassignedOnly flag, which mirrors
                // assigneeDropdownOption.
                m_assigneeLabel.Value(task.Assignee.ValueOrNull?.GetTitle()?.AsLoc()
                                         ?? (task.UnassignedOnly ? Tr.VehiclesReplacerFilter__Unassigned : Tr.VehiclesReplacerFilter__All))
                               .MinWidth(40.Percent())
                               .MaxWidth(40.Percent());
                // The limit label is shown only for a positive limit. For example, Limit 5 shows
                // "/ 5", while a limit of 0 or less hides the label.
                m_limitLabel.MinWidth(10.Percent())
                            .MaxWidth(10.Percent())
                            .Visible(task.Limit > 0);
                if (task.Limit > 0)
                {
                    m_limitLabel.Value($"/ {task.Limit}".AsLoc());
                }
                return this;
            }
        }

        private readonly UiContext m_context;
        private readonly VehiclesManager m_vehiclesManager;

        /// <summary>
        /// Starts as the default zone. The zone observer moves it to the last zone if the selected
        /// zone disappears.
        /// </summary>
        private LogisticsZone m_selectedZone;
        /// <summary>
        /// None stands for "any depot", which is also the first entry of the depot dropdown.
        /// </summary>
        private Option<VehicleDepotBase> m_selectedDepot;
        /// <summary>
        /// Starts as the default value, and the assignee observer resets it to ALL whenever the
        /// option list changes.
        /// </summary>
        private AssigneeOption m_selectedAssignee;
        /// <summary>
        /// Both protos stay null until a picker sets them. While either one is null, the start
        /// button is disabled and replace does nothing.
        /// </summary>
        private DrivingEntityProto m_currentProto;
        private DrivingEntityProto m_replacementProto;

        public Button replaceBtn;
        public Label vehiclesCount;
        public Icon icon;

        public VehicleReplacerColumn(UiContext context,
                                    VehiclesManager vehiclesManager,
                                    VehiclesReplacer vehiclesReplacer,
                                    LogisticsZonesManager zonesManager)
        {
            m_context = context;
            m_vehiclesManager = vehiclesManager;
            this.Gap(2.pt()).AlignItemsStretch().AlignSelfStretch();
            // This local is captured by both the limit field's edit handler and the replace
            // action, so the command carries whatever value the field last produced.
            int limit = 0;

            var currentVehicleIcon = new VehicleIcon().OffsetFuelIconToSide()
                                                      .Size(40.px())
                                                      .Value(Option<DrivingEntityProto>.None);
            var replacementVehicleIcon = new VehicleIcon().OffsetFuelIconToSide()
                                                          .Size(40.px())
                                                          .Value(Option<DrivingEntityProto>.None);

            m_selectedZone = zonesManager.DefaultZone;

            // Each dropdown's handler only stores the choice in its field. The observers and the
            // replace action read those fields later.
            var zoneSelector = new Dropdown<LogisticsZone>(LogisticsZoneUIComponents.CompactDropdownOption)
                                .OnValueChanged((zone, idx) => m_selectedZone = zone);
            var zoneDivider = new VerticalDivider();
            // These lists are cleared and refilled on every depot observation instead of being
            // allocated again.
            var depotsCache = new Lyst<VehicleDepotBase>();
            var depotsOptionsCache = new Lyst<Option<VehicleDepotBase>>();
            var depotSelector = new Dropdown<Option<VehicleDepotBase>>(depotDropdownOption)
                                .OnValueChanged((depot, idx) => m_selectedDepot = depot);

            var assigneeOptions = new Lyst<AssigneeOption>();
            var assigneeSelector = new Dropdown<AssigneeOption>(assigneeDropdownOption)
                                    .OnValueChanged((assignee, idx) => m_selectedAssignee = assignee);
            // The action sends nothing unless both protos and a zone are set. A null depot id
            // means any depot, a null entity id means no specific assignee, and the current limit
            // is passed as it stands. The task is created by a scheduled input command, not by
            // changing the replacer here.
            Action replace = () =>
            {
                if (m_currentProto != null && m_replacementProto != null && m_selectedZone != null)
                {
                    context.InputScheduler.ScheduleInputCmd(new AddVehicleReplacementTaskCmd(m_currentProto.Id,
                                                                                             m_replacementProto.Id,
                                                                                             m_selectedZone.Id,
                                                                                             m_selectedDepot.ValueOrNull?.Id,
                                                                                             m_selectedAssignee.UnassignedOnly,
                                                                                             m_selectedAssignee.Entity.ValueOrNull?.Id,
                                                                                             limit));
                }
            };

            var activeTasks = new Column();
            var finishedTasks = new Column();

            DisplayRowWithButton currentVehicleDisplay;
            DisplayRowWithButton replacementVehicleDisplay;

            // The task titles are visible only while their column has at least one row.
            this.Add(new Title(Tr.VehiclesReplacer__NewTaskTitle),
                    new Column(2.pt())
                    {
                        c => c.StyleGroup().Padding(2.pt()).AlignItemsStretch(),
                        new Row()
                        {
                            c => c.Gap(2.pt()),
                            (currentVehicleDisplay = new DisplayRowWithButton(Button.General)
                                .Apply(dis => dis.Row.Add(currentVehicleIcon))),
                            new Icon("Assets/Unity/UserInterface/General/Transform128.png"),
                            (replacementVehicleDisplay = new DisplayRowWithButton(Button.General)
                                .Apply(dis => dis.Row.Add(replacementVehicleIcon))),
                            new VerticalDivider(),
                            new TextField().ForFieldSetMaxWidth(50.px())
                                           .Placeholder(Tr.VehiclesReplacerTask__Limit)
                                           .OnEditEnd((string text) =>
                                           {
                                               // Text that does not parse, including an empty
                                               // field, resets the limit to 0. For example, "12"
                                               // gives 12 and "abc" gives 0. A negative number such
                                               // as "-3" parses and is kept.
                                               if (!int.TryParse(text, out limit))
                                               {
                                                   limit = 0;
                                               }
                                           }),
                            (this.replaceBtn = new ButtonText(Button.Primary, Tr.VehiclesReplacer__StartAction, replace).MarginLeft(Px.Auto))
                        },
                        new Row(1.pt())
                        {
                            zoneSelector.Hide(),
                            zoneDivider.Hide(),
                            depotSelector,
                            new VerticalDivider(),
                            new Icon("Assets/Unity/UserInterface/General/Filter.svg").Small(),
                            assigneeSelector,
                            new ButtonIcon(Button.IconOnly, "Assets/Unity/UserInterface/General/Search.svg").OnClick(() =>
                            {
                                // Panning happens only when a specific entity is selected. With
                                // All or Unassigned, the button does nothing.
                                if (m_selectedAssignee.Entity.HasValue)
                                {
                                    m_context.CameraController.PanTo(m_selectedAssignee.Entity.Value.Position2f);
                                }
                            }, false)
                        }
                    },
                    new Title(Tr.VehiclesReplacer__ActiveTasks).ObserveVisible(this, () => activeTasks.IsNotEmpty),
                    activeTasks.AlignItemsStretch(),
                    new Title(Tr.VehiclesReplacer__CompletedTasks).ObserveVisible(this, () => finishedTasks.IsNotEmpty),
                    finishedTasks.AlignItemsStretch());

            // The source picker lists only prototypes of vehicles that exist in the selected zone,
            // as allSourceProtos shows. The callback stores the choice and updates the matching
            // icon.
            var currentProtoPicker = new ProtoPickerPopup<DrivingEntityProto>(allSourceProtos, ProtoPickerFactories.VehicleFactory,
                (v) =>
                {
                    m_currentProto = v;
                    currentVehicleIcon.Value(v);
                },
                currentVehicleDisplay.Btn,
                Tr.SelectVehicle_Title,
                ProtoPickerConfig.Vehicles,
                true,
                true);

            // The replacement picker offers every unlocked driving prototype except rocket
            // transporter protos.
            var replacementProtoPicker = new ProtoPickerPopup<DrivingEntityProto>(allReplacementProtos, ProtoPickerFactories.VehicleFactory,
                (v) =>
                {
                    m_replacementProto = v;
                    replacementVehicleIcon.Value(v);
                },
                replacementVehicleDisplay.Btn,
                Tr.SelectVehicle_Title,
                ProtoPickerConfig.Vehicles,
                true,
                true);

            // When the selected zone is removed, the selection falls back to the last zone in the
            // list. SetValue is called with false, so m_selectedZone is set directly beforehand.
            // The zone dropdown and its divider stay hidden while only one zone exists.
            this.ObserveIndexable(() => zonesManager.AllZones).DoOnSync(zones =>
            {
                zoneSelector.SetOptions(zones);
                if (!zones.Contains(m_selectedZone))
                {
                    m_selectedZone = zones.Last;
                }
                zoneSelector.SetValue(m_selectedZone, false);
                zoneSelector.Visible(zones.Count > 1);
                zoneDivider.Visible(zones.Count > 1);
            });

            // Checks the selection in a fixed order and returns whether it is valid, together with
            // a message. Missing protos give NoVehiclesSelected, identical protos give
            // VehiclesAreSame, and a chosen depot that cannot take this upgrade gives
            // DepotNoSupport. With "any depot" the depot check is skipped.
            this.Observe(() =>
            {
                if (m_currentProto != null && m_replacementProto != null)
                {
                    if (m_currentProto == m_replacementProto)
                    {
                        return new KeyValuePair<bool, LocStr>(false, Tr.VehiclesReplacerError__VehiclesAreSame);
                    }

                    if (m_selectedDepot.HasValue && !m_selectedDepot.Value.CanAcceptForUpgrade(m_currentProto, m_replacementProto))
                    {
                        return Make.Kvp(false, Tr.VehiclesReplacerError__DepotNoSupport);
                    }
                    return Make.Kvp(true, LocStr.Empty);
                }
                return Make.Kvp(false, Tr.VehiclesReplacerError__NoVehiclesSelected);
            }).Do(check =>
            {
                bool isValid = check.Key;
                // The tooltip holds the error text only while the button is disabled. A valid
                // selection clears it.
                replaceBtn.Enabled(isValid).Tooltip(isValid ? LocStrFormatted.Empty : check.Value, true, !isValid);
            });

            // Rebuilds the depot options from the selected zone on each observation, with None
            // first for "any depot". The result therefore follows zone changes as well as depots
            // being built or removed.
            this.ObserveIndexable<Option<VehicleDepotBase>>(() =>
            {
                vehiclesManager.GetAllDepots(m_selectedZone, depotsCache);
                depotsOptionsCache.Clear();
                depotsOptionsCache.Add(Option<VehicleDepotBase>.None);
                depotsOptionsCache.AddRange(depotsCache.Select(x => Option<VehicleDepotBase>.Create(x)));
                return depotsOptionsCache;
            }).DoOnSync(depots =>
            {
                depotSelector.SetOptions(depots);
                // If the chosen depot is no longer in the list, for example after a zone change,
                // the selection falls back to "any depot" before the dropdown is updated.
                if (m_selectedDepot.HasValue && !depots.Contains(m_selectedDepot.Value))
                {
                    m_selectedDepot = Option<VehicleDepotBase>.None;
                }
                depotSelector.SetValue(m_selectedDepot, false);
            });

            // Builds the options as ALL, then UNASSIGNED, then every static entity that has
            // vehicles and shares a zone bit with the selected zone. For example, an entity mask
            // of 0b0110 and a zone mask of 0b0010 give a nonzero AND, so that entity is listed.
            this.ObserveIndexable<AssigneeOption>(() =>
            {
                assigneeOptions.Clear();
                assigneeOptions.Add(AssigneeOption.ALL);
                assigneeOptions.Add(AssigneeOption.UNASSIGNED);
                assigneeOptions.AddRange(m_context.EntitiesManager.GetAllEntitiesOfType<IEntityAssignedWithVehicles>()
                                                  .Where(x => x.AllVehicles.IsNotEmpty()
                                                              && (x.ZoneMask & m_selectedZone.Mask) != 0UL
                                                              && x is IStaticEntity)
                                                  .Select(x => new AssigneeOption(x)));
                return assigneeOptions;
            }).DoOnSync(assignees =>
            {
                assigneeSelector.SetOptions(assignees);
                // The assignee is set back to ALL on every list change. The change is applied with
                // the second argument false, which skips OnValueChanged, so m_selectedAssignee is
                // set here, as the depot observer does with its own.
                m_selectedAssignee = AssigneeOption.ALL;
                assigneeSelector.SetValue(AssigneeOption.ALL, false);
            });

            // Clears the column and adds one row per active task, each row filled through Value.
            // The finished list below works the same way.
            this.ObserveIndexable(() => vehiclesReplacer.ActiveReplacementTasks).Do(tasks =>
            {
                activeTasks.Clear();
                foreach (var task in tasks)
                {
                    activeTasks.AddCached(() => new ReplacementTaskUi(context)).Value(task);
                }
            });
            this.ObserveIndexable(() => vehiclesReplacer.FinishedReplacementTasks).Do(tasks =>
            {
                finishedTasks.Clear();
                foreach (var task in tasks)
                {
                    finishedTasks.AddCached(() => new ReplacementTaskUi(context)).Value(task);
                }
            });
        }

        /// <summary>
        /// Label for one depot option. None shows the "any depot" text.
        /// </summary>
        private static UiComponent depotDropdownOption(Option<VehicleDepotBase> depot, int index, bool isInDropdown) =>
            new Label(depot.ValueOrNull?.GetTitle()?.AsLoc()
                      ?? Tr.VehiclesReplacer__DepotAny).Padding(4.px());

        /// <summary>
        /// Builds one assignee option row: its name, a count of matching vehicles and the current
        /// proto's icon. The count covers only vehicles of the current proto that are enabled and
        /// not yet given a replacement proto, which is how many a new task could still pick up.
        /// </summary>
        private UiComponent assigneeDropdownOption(AssigneeOption assignee, int index, bool isInDropdown)
        {
            var text = (assignee.Entity.IsNone
                        ? (assignee.UnassignedOnly ? Tr.VehiclesReplacerFilter__Unassigned : Tr.VehiclesReplacerFilter__All)
                        : assignee.Entity.Value.GetTitle().AsLoc());
            // Each option keeps its own count label and icon, and observes them on its own row.
            Label vehiclesCount;
            Icon icon;
            var row = new Row()
            {
                c => c.PaddingTop(4.px()),
                new Label(text.AppendColon()),
                (vehiclesCount = new Label().Value(0)
                                                 .MarginLeft(2.pt())
                                                 .Hide()),
                (icon = new Icon("Assets/Unity/UserInterface/Toolbar/Vehicles.svg").Medium().MarginLeft(2.px()).Hide())
            };
            if (assignee.Entity.HasValue)
            {
                // For an entity option, only that entity's own vehicles are counted.
                row.Observe(() => assignee.Entity.Value.AllVehicles.AsEnumerable().Count(x => x.Prototype == m_currentProto && x.IsEnabled && x.ReplacementProto.IsNone))
                    .DoOnSync(count => vehiclesCount.Value(count));
            }
            else
            {
                // For All and Unassigned, every vehicle in the selected zone is counted.
                // Unassigned additionally requires that the vehicle has no AssignedTo.
                row.Observe(() => m_vehiclesManager.AllVehicles.Count(x =>
                    (x.ZoneMask & m_selectedZone.Mask) != 0UL && x.Prototype == m_currentProto && x.IsEnabled
                    && x.ReplacementProto.IsNone && (!assignee.UnassignedOnly || x.AssignedTo.IsNone))
                ).DoOnSync(count => vehiclesCount.Value(count));
            }
            // The count and icon stay hidden until a current proto is picked, because the count is
            // meaningless without one.
            row.Observe(() => m_currentProto).DoOnSync(current =>
            {
                bool hasCurrent = current != null;
                if (hasCurrent)
                {
                    icon.Value(current);
                }
                vehiclesCount.Visible(current != null);
                icon.Visible(current != null);
            });
            return row;
        }

        /// <summary>
        /// Yields each prototype once, taken from vehicles in the selected zone, and excludes
        /// rocket transporters. Only vehicle types actually present can be chosen as the source.
        /// </summary>
        private IEnumerable<DrivingEntityProto> allSourceProtos()
        {
            return m_context.VehiclesManager.AllVehicles
                            .Where(x => ((x.ZoneMask & m_selectedZone.Mask) != 0UL) && !(x is RocketTransporter)).Select(x => x.Prototype)
                            .Distinct();
        }

        /// <summary>
        /// Rocket transporter protos are excluded here, matching their exclusion from the source
        /// list.
        /// </summary>
        private IEnumerable<DrivingEntityProto> allReplacementProtos()
        {
            return m_context.UnlockedProtosDbForUi.AllUnlocked<DrivingEntityProto>().Where(x => !(x is RocketTransporterProto));
        }
    }
}
