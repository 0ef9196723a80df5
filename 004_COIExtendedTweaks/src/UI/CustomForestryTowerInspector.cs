/*
 * Shows an inspector for forestry towers where the player picks a harvest point, edits the tower's
 * area and designations, and sees yield and throughput estimates. The constructor maps
 * ForestryTower to this class in the inspectors manager and builds the panels. It also wires
 * observers that recompute labels when the tower's harvest percentage, designation count or tree
 * age change. Area editing hands control to a polygon selection tool, and designation editing
 * hands it to a designation controller. Each stores the tower in an Option field, so its callbacks
 * can schedule commands and reopen the inspector for that tower. OnActivated and OnDeactivated
 * manage the area highlight and the overlay activator around those edits.
 */
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Buildings;
using Mafi.Core.Buildings.Forestry;
using Mafi.Core.Buildings.Towers;
using Mafi.Core.Entities;
using Mafi.Core.Input;
using Mafi.Core.Products;
using Mafi.Core.Syncers;
using Mafi.Core.Terrain;
using Mafi.Core.Terrain.Designation;
using Mafi.Core.Terrain.Trees;
using Mafi.Core.Ui.NotificationCenter;
using Mafi.Core.Vehicles.TreeHarvesters;
using Mafi.Core.Vehicles.TreePlanters;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.Mine;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Controllers;
using Mafi.Unity.Ui.Controllers.Designations;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Rendering;
using Mafi.Unity.UiToolkit.Themes;
using Mafi.Unity.Utils;
using System;
using System.Linq;
using HarmonyLib;

namespace COIExtended.Tweaks.UI {
    [GlobalDependency(RegistrationMode.AsSelf)]
    internal partial class CustomForestryTowerInspector : BaseInspector<ForestryTower> {
        /// <summary>
        /// Draws tower areas; the inspector highlights the current tower with it and marks the
        /// tower whose area is under edit.
        /// </summary>
        private readonly TowerAreasRenderer m_towerAreasRenderer;
        /// <summary>
        /// One switch for the tower-area overlay, terrain designators and grid; it stays on while
        /// an area edit is running, even after the inspector closes.
        /// </summary>
        private readonly IActivator m_towerAreasAndDesignatorsActivator;
        private readonly PolygonAreaSelectionController m_areaSelectionTool;
        private readonly ForestryDesignationController m_designationController;
        /// <summary>
        /// Tower whose area is being edited, or None when no area edit is in progress;
        /// OnDeactivated, onAreaChanged and reopen all read it.
        /// </summary>
        private Option<ForestryTower> m_entityAreaUnderEdit;
        /// <summary>
        /// Tower whose designations are being edited, kept until reopenAfterDesignations reopens
        /// its inspector.
        /// </summary>
        private Option<ForestryTower> m_entityDesignationsUnderEdit;
        private readonly ProductProto m_wood;
        private readonly ProductProto m_sapling;
        private readonly DisplayWithIcon m_throughputDisplay;
        private readonly TreeProto m_treeProto;
        private readonly TreePlantingGroupProto m_plantGroup;

        public CustomForestryTowerInspector(
            UiContext context,
            TowerAreasRenderer towerAreasRenderer,
            AssignedBuildingsHighlighter highlighter,
            BuildingsAssigner buildingsAssigner,
            ForestryDesignationController designationController,
            NewInstanceOf<PolygonAreaSelectionController> areaSelectionTool,
            InspectorsManager inspectorsManager
        ) : base(context) {
            {
                // Reflection reaches the manager's private type map and points ForestryTower at
                // this class, so the manager opens this inspector for forestry towers; if the
                // field name does not match, field is null and the GetValue call throws.
                var field = AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes");
                Dict<Type, Type> inspectorsImplTypes = (Dict<Type, Type>)field.GetValue(inspectorsManager);
                inspectorsImplTypes[typeof(ForestryTower)] = typeof(CustomForestryTowerInspector);
                m_towerAreasRenderer = towerAreasRenderer;
                // The combined activator is created once and reused by every activation and area
                // edit of this inspector.
                m_towerAreasAndDesignatorsActivator = towerAreasRenderer.CreateCombinedActivatorWithTerrainDesignatorsAndGrid();
                m_designationController = designationController;
                m_areaSelectionTool = areaSelectionTool.Instance;
                Info.AddTutorial(IdsCore.Messages.TutorialOnTreesPlanting);
                TopLeftDisplays.Add(
                    new ButtonIconText(Button.Primary,
                        "Assets/Unity/UserInterface/Toolbox/SelectArea.svg",
                        Tr.ManagedArea__EditAction)
                        .OnClick(activateAreaEditing),
                    new ButtonIconText(Button.Primary,
                        "Assets/Unity/UserInterface/EntityIcons/Sapling.svg",
                        Tr.ManagedDesignation__EditAction)
                        .OnClick(StartDesignationEditing),
                    new ButtonIcon(Button.General,
                        "Assets/Unity/UserInterface/General/Search.svg")
                        .OnClick(() => context.CameraController
                            .PanTo(Entity.Area.BoundingBoxCenter.CenterTile2f))
                        .Tooltip(Tr.FocusManagedAreaTooltip));

                // Resolved once at construction; GetOrThrow fails construction if either product
                // proto is missing.
                m_wood = Context.ProtosDb.GetOrThrow<ProductProto>(IdsCore.Products.Wood);
                m_sapling = Context.ProtosDb.GetOrThrow<ProductProto>(Mafi.Base.Ids.Products.TreeSapling);

                // Only the first planting group and, below, the first tree proto are used for
                // every tower, so all figures assume that one tree type; First throws if none are
                // registered.
                var treePlantingGroupProto = Context.ProtosDb.All<TreePlantingGroupProto>().First();

                // Order matters: index 0 is the 100% entry that the observer falls back to, and
                // the NO_CUT_AT entry carries zero yield.
                var cutOptions = new[] {
                    new CutAtData(100.Percent(), Percent.Hundred),
                    new CutAtData(80.Percent(), treePlantingGroupProto.YieldAt80PercentGrowth),
                    new CutAtData(60.Percent(), treePlantingGroupProto.YieldAt60PercentGrowth),
                    new CutAtData(40.Percent(), treePlantingGroupProto.YieldAt40PercentGrowth),
                    new CutAtData(ForestryTower.NO_CUT_AT, Percent.Zero),
                };

                m_plantGroup = treePlantingGroupProto;

                var treeProto = Context.ProtosDb.All<TreeProto>().First();
                m_treeProto = treeProto;

                // Picking an option only schedules a command; the observer below then syncs the
                // dropdown back from the tower's stored value.
                var cutAtDropdown = new Dropdown<CutAtData>(treeCutOptionFactory)
                    .SetOptions(cutOptions)
                    .OnValueChanged((data, _) =>
                        ScheduleCommand(new ForestryTowerSetCutPercentageCmd(Entity, data.CutAt)));

                Label durationLabel = new Label();
                Label woodPerTreeLabel = new Label();
                var yieldPer60Display = new Display().StatePositive();

                Row cutInfoRow;
                AddPanel(c => c.Gap(2.pt()),
                    new Row(1.pt()) {
                        c => c.AlignSelfCenter(),
                        new Label(Tr.Trees__HarvestingOptions.AppendColon())
                            .InfoIconPosition(Label.InfoIconPos.Left)
                            .Tooltip(Tr.Trees__HarvestingOptionsTooltip),
                        cutAtDropdown.MinWidth(300.px())
                    },
                    cutInfoRow = new Row(1.pt()) {
                        c => c.AlignSelfCenter()
                    });

                cutInfoRow.Add(durationLabel);
                cutInfoRow.Add(new Icon(
                    "Assets/Unity/UserInterface/General/Transform128.png").Small());
                cutInfoRow.Add(woodPerTreeLabel);
                cutInfoRow.Add(new Icon(m_wood));
                cutInfoRow.Add(new Label($"/ {Tr.PerTree}".AsLoc()));
                cutInfoRow.Add(new VerticalDivider());
                cutInfoRow.Add(yieldPer60Display);
                cutInfoRow.Add(new Icon(m_wood));
                cutInfoRow.Add(new Label($"/ {Tr.PerTree} / 60 {TmpIcon.ClockIcon}".AsLoc()));

                // Runs again whenever the target harvest percentage or the tree's max age changes.
                cutAtDropdown.Observe(() => Entity.TargetHarvestPercent)
                    .Observe(() => treeProto.GetTreeMaxAge())
                    .Do((cutAt, growthDuration) => {
                        // A value not found in cutOptions gives -1 and falls back to the 100%
                        // entry, so the dropdown and yield show 100% while the duration below
                        // still scales by the real cutAt.
                        int index = Array.FindIndex(cutOptions, x => x.CutAt == cutAt);

                        if (index == -1) {
                            index = 0;
                        }

                        Percent cutPercent =
                            index > 0 ? cutOptions[index].Yield : Percent.Hundred;

                        cutAtDropdown.SetValueIndex(index);

                        // NO_CUT_AT hides the info row and returns early, which keeps the division
                        // by months below from running for that value.
                        cutInfoRow.VisibleForRender(cutAt != ForestryTower.NO_CUT_AT);

                        if (!cutInfoRow.IsVisible())
                            return;

                        var productPerTree = treeProto.ProductWhenHarvested.Quantity.AsPartial
                            .ScaledBy(cutPercent);

                        woodPerTreeLabel.Value(productPerTree);

                        // Example: a max age of 120 months cut at 80% gives 96 months; with 10
                        // wood per tree and a 70% yield the row shows 7 wood per tree and 7 / 96 ≈
                        // 0.073.
                        var duration = growthDuration.ScaledBy(cutAt);

                        var years = duration.Years;

                        var yearDurationStr = Tr.NumberOfYears.Format(
                            years.ToStringRoundedAdaptive(2),
                            years.ToFix64());

                        durationLabel.Value(yearDurationStr);

                        // Per-tree wood divided by the growth time in months, rounded adaptively
                        // to three digits.
                        var perSixtyMonth = productPerTree.Value / duration.Months;
                        yieldPer60Display.Value(perSixtyMonth.ToStringRoundedAdaptive(3).AsLoc());
                    });

                // Created here but filled by the observer below and by OnActivated.
                m_throughputDisplay = new DisplayWithIcon(m_wood.IconPath);

                // Collapsed panel listing tree count, designation count and the estimated max
                // throughput, each bound to the current tower.
                AddPanelWithHeader(
                    ExtendedUIExtensions.StartNewRow(new UiComponent[] {
                            new Label("Trees".AsLoc()).Class(Cls.bold).PaddingLeft(4.px()),
                            new DisplayWithIcon(treeProto.IconPath)
                                .ObserveValue(() => Entity.Trees.Count),
                            new Label("Designations".AsLoc()).Class(Cls.bold)
                                .PaddingLeft(4.px()),
                            new DisplayWithIcon(
                                    "Assets/Unity/UserInterface/Toolbox/SelectArea.svg")
                                .ObserveValue(() => Entity.ManagedDesignations.Count),
                            new Label("Max Throughput".AsLoc()).Class(Cls.bold)
                                .PaddingLeft(
                                    4.px()).Tooltip(
                                    "This is the maximum possible wood produced per month, assuming perfect tree spacing and all tiles in the tower's area are suitable for planting. Actual output will be lower due to terrain, obstacles, planting patterns, or the number of planters and harvesters."
                                        .AsLoc()),
                            m_throughputDisplay,
                            new Label($"/ 60 {TmpIcon.ClockIcon}".AsLoc())
                        })
                        .AlignSelfCenter())
                    .Title("Designation Information".AsLoc())
                    .BodyGap(8.px()).Collapsed();

                // Recomputes whenever the harvest percentage or designation count changes; the
                // lambda's arguments are ignored because DetermineTotalThroughput reads the tower
                // itself.
                m_throughputDisplay.Observe(() => Entity.TargetHarvestPercent)
                    .Observe(() => Entity.ManagedDesignations.Count)
                    .Do((cutAt, areaTiles) => {
                        m_throughputDisplay.Value(DetermineTotalThroughput(Entity, treeProto, treePlantingGroupProto));
                    });
            }

            // Assigners
            AddVehicleAssigner<ForestryTower, TreePlanterProto>(Tr.AssignedTreePlanters__Title,
                Tr.AssignedTreePlanters__ForestryTower_Title, false);
            AddVehicleAssigner<ForestryTower, TreeHarvesterProto>(Tr.AssignedTreeHarvesters__Title,
                Tr.AssignedTreeHarvesters__ForestryTower_Title, false);
            // Adds export and import building assignment using the highlighter and assigner
            // injected above.
            AddBuildingsAssignerForExportImport(highlighter, buildingsAssigner,
                Tr.AssignedForLogistics__ExportTooltipForestryTower,
                Tr.AssignedForLogistics__ImportTooltipForestryTower);
        }
        
        /// <summary>
        /// Estimates monthly wood from designation count alone, ignoring terrain and vehicles. Each
        /// designation counts as 4×4 = 16 tiles. The tile total is divided by the square of twice
        /// the tree spacing and truncated, then cut by 10%. Example: 10 designations give 160
        /// tiles; with spacing 2 the divisor is 16, giving 10, then 9 trees.
        /// </summary>
        public PartialQuantity DetermineTotalThroughput(ForestryTower tower, TreeProto treeProto, TreePlantingGroupProto plantingGroup) {
            var spacing = treeProto.SpacingToOtherTree;
            var areaTileAmountFloat = tower.ManagedDesignations.Count * 4f * 4f;
            var areaTileAmount = (int)(areaTileAmountFloat / (2 * spacing * 2 * spacing));
            var treeCount = areaTileAmount * 0.9;

            // Any percentage other than NO_CUT_AT, 100, 80 and 60 falls through to the 40% yield.
            var yieldMultiplier = tower.TargetHarvestPercent == ForestryTower.NO_CUT_AT ? 0.Percent() :
                tower.TargetHarvestPercent == 100.Percent() ? Percent.Hundred :
                tower.TargetHarvestPercent == 80.Percent() ? plantingGroup.YieldAt80PercentGrowth :
                tower.TargetHarvestPercent == 60.Percent() ? plantingGroup.YieldAt60PercentGrowth :
                plantingGroup.YieldAt40PercentGrowth;

            // Turned into a whole Quantity before the rate is computed, so fractional per-tree
            // wood does not carry into the result.
            var productPerTree = treeProto.ProductWhenHarvested.Quantity.AsPartial
                .ScaledBy(yieldMultiplier).Value.Quantity();

            var effectiveGrowthMonths = treeProto.GetTreeMaxAge().ScaledBy(tower.TargetHarvestPercent).Months;
            
            // Guards the divisions below: NO_CUT_AT or a growth time of zero months returns zero
            // instead of dividing.
            if (yieldMultiplier == 0.Percent() || effectiveGrowthMonths <= 0) {
                return PartialQuantity.Zero;
            }

            var perMonth = productPerTree.Value / effectiveGrowthMonths;
            
            // Scaling productPerTree by treeCount × perMonth / productPerTree cancels the per-tree
            // amount, so the result equals treeCount × perMonth; with 9 trees, 7 wood per tree and
            // 96 months that is 9 × 7 / 96 ≈ 0.66 per month.
            var totalPerMonth = productPerTree.ScaledBy((Fix32.FromDouble(treeCount) * perMonth / productPerTree.Value).ToPercent());
            
            return totalPerMonth;
        }
        
        private readonly partial struct CutAtData : IEquatable<CutAtData> {
            /// <summary>
            /// Harvest point as a share of the tree's max age.
            /// </summary>
            public readonly Percent CutAt;
            /// <summary>
            /// Wood yield at that point relative to a fully grown tree; the dropdown shows it, and
            /// the observer uses it for per-tree wood.
            /// </summary>
            public readonly Percent Yield;

            public CutAtData(Percent cutAt, Percent yield) {
                CutAt = cutAt;
                Yield = yield;
            }

            /// <summary>
            /// Object comparisons route to the typed IEquatable overload; any argument that is not
            /// a CutAtData, null included, gives false.
            /// </summary>
            public override bool Equals(object obj) {
                return obj is CutAtData && Equals((CutAtData)obj);
            }
        }


        /// <summary>
        /// Builds the row for one dropdown option from its CutAt and Yield values.
        /// </summary>
        private UiComponent treeCutOptionFactory(CutAtData option, int index, bool isInDropdown) {
            // NO_CUT_AT gets its own row before the division below, so its value is never used as
            // a divisor.
            if (option.CutAt == ForestryTower.NO_CUT_AT) {
                return new Row(2.pt()) {
                    c => c.PaddingLeft(1.pt()),
                    new Icon("Assets/Unity/UserInterface/General/NoTreeCut.svg"),
                    new Label(Tr.Trees__NoCut)
                };
            }

            // How much more often trees can be cut than at full growth: 80% gives 100/80 − 100 =
            // 25%, 40% gives 150%, 100% gives 0%; it is shown beside the sapling icon.
            Percent additionalYield = Percent.Hundred / option.CutAt - Percent.Hundred;

            return new Row(1.pt()) {
                new Label().Value(option.CutAt).TextRightMiddle().MinWidth(36.px()),
                new Icon("Assets/Unity/UserInterface/General/Clock.svg").Small(),
                new Icon("Assets/Unity/UserInterface/General/Transform128.png").Small()
                    .MarginLeftRight(1.pt()),
                new Label().Value(option.Yield).FontBold().TextRightMiddle().MinWidth(40.px()),
                new Icon(m_wood),
                new VerticalDivider(),
                new Label($"+{additionalYield.ToStringRounded()}".AsLoc())
                    .Color(Theme.ImportantColor),
                new Icon(m_sapling).Small()
            };
        }


        /// <summary>
        /// Clears both edit markers, since a fresh activation means no edit is pending. It also
        /// sets throughput at once, because the observers only update it when an observed value
        /// changes.
        /// </summary>
        protected override void OnActivated() {
            base.OnActivated();
            m_towerAreasRenderer.HighlightTowerArea(Entity);
            m_towerAreasAndDesignatorsActivator.ActivateIfNotActive();
            m_entityAreaUnderEdit = Option<ForestryTower>.None;
            m_entityDesignationsUnderEdit = Option<ForestryTower>.None;
            m_throughputDisplay.Value(DetermineTotalThroughput(Entity, m_treeProto, m_plantGroup));
        }

        protected override void OnDeactivated() {
            base.OnDeactivated();
            // While an area edit is in progress the overlays stay on for the selection tool;
            // deactivateEditing turns them off when that tool calls back.
            if (m_entityAreaUnderEdit.IsNone) {
                m_towerAreasAndDesignatorsActivator.DeactivateIfActive();
            }
            m_towerAreasRenderer.HighlightTowerArea(Option<IAreaManagingTower>.None);
        }

        /// <summary>
        /// Records the tower before BeginEdit, so the callbacks act on it even after this inspector
        /// closes. The area's edge length is limited by the tower prototype's maximum.
        /// </summary>
        private void activateAreaEditing() {
            m_entityAreaUnderEdit = Entity;
            m_towerAreasRenderer.MarkAreaUnderEdit(Entity);
            m_areaSelectionTool.BeginEdit(
                Entity.Area,
                Entity.Prototype.Area.MaxAreaEdgeSize.Value,
                deactivateEditing,
                reopen,
                onAreaChanged);
        }

        /// <summary>
        /// Uses the tower recorded at edit start rather than Entity; once reopen has cleared that
        /// record, further changes schedule nothing.
        /// </summary>
        private void onAreaChanged(PolygonTerrainArea2i newArea) {
            if (m_entityAreaUnderEdit.HasValue) {
                ScheduleCommand(new ForestryTowerAreaChangeCmd(m_entityAreaUnderEdit.Value.Id, newArea));
            }
        }

        /// <summary>
        /// The one-time callback is registered before the controller is activated, so finishing
        /// designation editing reopens this tower's inspector exactly once.
        /// </summary>
        public void StartDesignationEditing() {
            m_entityDesignationsUnderEdit = Entity;
            m_designationController.OnSelfDeactivateOneTime(reopenAfterDesignations);
            Context.InputMgr.ActivateNewController(m_designationController);
        }

        /// <summary>
        /// Ends the area-edit visuals: overlays off and no tower marked as under edit.
        /// </summary>
        private void deactivateEditing() {
            m_towerAreasAndDesignatorsActivator.DeactivateIfActive();
            m_towerAreasRenderer.MarkAreaUnderEdit(Option<IAreaManagingTower>.None);
        }

        /// <summary>
        /// Reopening runs OnActivated, which also clears the marker; clearing it here as well
        /// covers the case where TryActivateFor does not activate.
        /// </summary>
        private void reopen() {
            if (m_entityAreaUnderEdit.HasValue) {
                Context.InspectorsManager.TryActivateFor(m_entityAreaUnderEdit.Value);
            }
            m_entityAreaUnderEdit = Option<ForestryTower>.None;
        }

        /// <summary>
        /// Same pattern as reopen, for the tower whose designations were edited.
        /// </summary>
        private void reopenAfterDesignations() {
            if (m_entityDesignationsUnderEdit.HasValue) {
                Context.InspectorsManager.TryActivateFor(m_entityDesignationsUnderEdit.Value);
            }
            m_entityDesignationsUnderEdit = Option<ForestryTower>.None;
        }
    }
}
