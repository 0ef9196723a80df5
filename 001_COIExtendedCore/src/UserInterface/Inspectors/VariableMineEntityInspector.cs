/*
 * Builds the inspector panel that opens for world map mines and keeps it in step with the selected
 * mine through observer chains. Each Observe(...).Do(...) chain re-reads entity properties and
 * pushes the values into widgets created earlier in the constructor. When the entity is a
 * VariableMineEntity, a dropdown lets the player choose which product it mines. The shifts slider
 * previews output locally and only schedules a command once the value is committed. Construction
 * also rewrites the InspectorsManager type map through reflection, so WorldMapMine entities open
 * this inspector.
 */
using System;
using System.Linq;
using Mafi;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Factory;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Game;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Core.Syncers;
using Mafi.Core.World;
using Mafi.Core.World.Entities;
using Mafi.Localization;
using Mafi.Unity.Entities;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Inspectors.WorldMap;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Library.FloatingPanel;
using Mafi.Unity.UiToolkit.Themes;
using HarmonyLib;
using VariableMineEntity = COIExtended.Core.World.VariableMineEntity;

namespace COIExtended.Core.UserInterface.Inspectors {
    // The game's strings, which Core's own Tr would hide in this namespace.
    using Tr = Mafi.Localization.Tr;
    /// <summary>
    /// Registered as a global dependency under its own type, and the constructor adds itself to the
    /// inspector map. The dependency therefore has to be constructed before a mine inspector is
    /// requested.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class VariableMineEntityInspector : BaseInspector<WorldMapMine> {
        
        /// <summary>
        /// Kept so RegisterInspector can reach the manager's private type map.
        /// </summary>
        private readonly InspectorsManager m_inspectorsManager;

        public VariableMineEntityInspector(UiContext context, TravelingFleetManager fleetManager, InspectorsManager inspectorsManager) : base(context) {
            // This must be assigned before RegisterInspector runs, because that method reads the
            // field to get the dictionary it patches.
            m_inspectorsManager = inspectorsManager;
            
            // Register this inspector for world map mines
            RegisterInspector();
            
            this.EmbedStatusToTheTop();
            
            //Status panel
            this.Observe(() => this.Entity.CurrentState)
                .Observe(() => this.Entity.IsRepaired)
                .Observe(() => this.Entity.GetProductionPenalty())
                .Do((state, isRepaired, productionPenalty) => {
                    // Missing repairs take priority over every state, so an unrepaired mine always
                    // shows the repair warning whatever its state is.
                    if (!isRepaired)
                        this.Status.As(Tr.EntityStatus__NeedsRepairs, DisplayState.Warning);
                    else {
                        switch (state) {
                            case WorldMapMine.State.Idle:
                                this.Status.AsIdle();
                                break;
                            case WorldMapMine.State.Broken:
                                this.Status.AsBroken();
                                break;
                            case WorldMapMine.State.Paused:
                                this.Status.AsPaused();
                                break;
                            case WorldMapMine.State.NoWorkers:
                                this.Status.AsNoWorkers();
                                break;
                            case WorldMapMine.State.NoUnity:
                                this.Status.AsNoUnity();
                                break;
                            case WorldMapMine.State.ResourceDepleted:
                                this.Status.As(Tr.EntityStatus__ResourceDepleted, DisplayState.Error);
                                break;
                            case WorldMapMine.State.OutputBufferFull:
                                this.Status.As(Tr.EntityStatus__FullStorage, DisplayState.Error);
                                break;
                            case WorldMapMine.State.Working:
                                // A positive penalty turns the plain working status into a partial
                                // one, with the percentage taken from InverseTo100 of the penalty.
                                if (productionPenalty.IsPositive) {
                                    this.Status.As(Tr.EntityStatus__WorkingPartially.Format(productionPenalty.InverseTo100().ToStringRounded()), DisplayState.Important);
                                }
                                else {
                                    this.Status.AsWorking();
                                }
                                break;
                            // For states not listed here, the status keeps whatever it showed
                            // last.
                            default:
                                break;
                        }
                    }
                });
            
            // Product Selection Panel
            Icon productIcon = new Icon().Size(44.px());
            Label productDescriptionLabel = new Label();
            
            // Each option, including the entries in the open list, is drawn by
            // ProductOptionFactory.
            Dropdown<ProductProto> productDropdown = new Dropdown<ProductProto>(ProductOptionFactory);
            
            // The selection panel appears only when the inspected mine is a VariableMineEntity and
            // is repaired. Ordinary world map mines never show it.
            AddPanelWithHeader(
                new Row(2.pt()).Add(r => r.JustifyItemsCenter().Gap(4.pt()))
                    .Add(new Column(null, null, null)
                        .Add(c => c.AlignItemsCenter().Gap(2.pt()))
                        .Add(new Label("Mine Product Selection".AsLoc()).Class(Cls.bold))
                        .Add(productDropdown.MinWidth(300.px()))
                        .Add(new Row(2.pt())
                            .Add(productIcon)
                            .Add(productDescriptionLabel.FlexGrow().PaddingLeft(4.pt()))
                        )
                    )
            ).Title("Select Product".AsLoc(), "Choose which product this mine will produce".AsLoc())
                .ObserveVisible(this, () => (this.Entity is VariableMineEntity.VariableMineEntity) && this.Entity.IsRepaired);
            
            // Update product dropdown when entity changes
            this.Observe(() => this.Entity)
                .Do((entity) => {
                    // The option list is rebuilt only when a different entity is inspected. For
                    // non-variable mines the dropdown keeps its earlier contents, but the panel is
                    // hidden for them.
                    if (entity is VariableMineEntity.VariableMineEntity varMineEntity) {
                        ProductProto[] availableProducts = varMineEntity.AvailableMaterialsForInstance.Select(pq => pq.Product).ToArray();
                        productDropdown.SetOptions(availableProducts);
                        // Options are set before the value, so the entity's current product is
                        // already among the choices when it is selected.
                        productDropdown.SetValue(varMineEntity.CurrentProduct);
                    }
                });
            
            // Handle product change
            productDropdown.OnValueChanged((product, index) => {
                // Three checks guard the call: a null pick, a non-variable entity, or a product
                // equal to the current one all skip SetCurrentProduct. Re-selecting the same
                // product therefore changes nothing.
                if (this.Entity is VariableMineEntity.VariableMineEntity varMineEntity && product != null && varMineEntity.CurrentProduct != product) {
                    varMineEntity.SetCurrentProduct(product);
                }
            });
            
            // Update display when current product changes
            this.Observe(() => this.Entity)
                .Observe(() => (this.Entity as VariableMineEntity.VariableMineEntity)?.CurrentProduct)
                .Do((entity, currentProduct) => {
                    // A null current product leaves the icon and label showing their previous
                    // values.
                    if (entity is VariableMineEntity.VariableMineEntity varMineEntity && currentProduct != null) {
                        productIcon.Value(Option.Some<IProtoWithIcon>(currentProduct));
                        productDescriptionLabel.Value($"Currently mining: {currentProduct.Strings.Name}".AsLoc());
                    }
                });
            
            // Buffer
            ProductBufferUi productBuffer = new ProductBufferUi(false).TooltipForTitle(Tr.StoredProduct__WorldMapTooltip);
            Display outputDisplay = new Display().MinDigits(4).StatePositive();
            // The floater lists the modifiers of the world mines efficiency property behind the
            // output number.
            PropertyModifiersFloater outputFloater = new PropertyModifiersFloater(this.Context, IdsCore.PropertyIds.WorldMinesEfficiency);
            SliderWithIncrements shiftsSlider = new SliderWithIncrements().StateImportant();
            Display shiftsDisplay = new Display().MinDigits(2);
            Label penaltyWarningLabel = new Label().Color(Theme.WarningColor);
            
            RecipeUi recipeUi = new RecipeUi().AlignRecipeToCenter();
            ProgressBar recipeProgress = recipeUi.AddRecipeProgress();
            RecipeUi.NonProductUi recipeIn = recipeUi.AddNonProductInput(null);
            RecipeUi.NonProductUi recipeOut = recipeUi.AddNonProductOutput(null);
            
            // Don't used pre-built panels from BaseInspector because
            // the order of elements doesn't match our need. We need header here.
            Panel productionPanel = this.AddPanel(
                new PanelSubHeader().BodyAdd(
                    new Column(1.pt())
                        .Add(c => c.AlignItemsStretch().FlexGrow())
                        .Add(new Row(null, null, null)
                            .Add(c => c.JustifyItemsSpaceBetween().AlignItemsEnd())
                            .Add(new Row(null, null, null)
                                .Add(new Label(Tr.WorldMineProductionLvl__Title.AppendColon()).FontBold().Tooltip(Tr.WorldMineProductionLvl__Tooltip, true).InfoIconPosition(Label.InfoIconPos.After))
                                .Add(shiftsDisplay.MarginLeft(2.pt()))
                                .Add(new Label("x".AsLoc()).MarginLeft(2))
                            )
                            .Add(new Row(1.pt())
                                .Add(outputDisplay.FloaterInteractive(() => outputFloater))
                                .Add(new Label($"/ 60 {TmpIcon.ClockIcon}".AsLoc()))
                            )
                        )
                        .Add(new Column(null, null, null).Add(c => c.AlignItemsStretch())
                            .Add(shiftsSlider.FlexGrow())
                        )
                ),
                new Column(null, null, null).Add(c => c.StyleGroup().Padding(2.pt())).Add(recipeUi),
                penaltyWarningLabel.Hide().AlignSelfCenter().TextCenterTop().MarginTop(1.pt()).MaxWidth(Percent.Ninety),
                new Row(Outer.EdgeShadowTop, null, 2.pt())
                        .Add(c => c.PaddingTop(2.pt()).MarginTop(2.pt()))
                        .Add(productBuffer)
            );
            // Production details stay hidden until the mine is repaired.
            productionPanel.ObserveVisible(this, () => this.Entity.IsRepaired);
            
            // Observe changes of prototype
            productionPanel.Observe(() => this.Entity.Prototype)
                .Do(proto => {
                    // The recipe's input slot shows the mine prototype's own icon and name, not a
                    // product.
                    recipeIn.IconPath(proto.IconPath).Tooltip(proto.Strings.Name, true);
                });

            // Observe changes of product
            productionPanel.Observe(() => this.Entity.Buffer.Product)
                .Observe(() => this.Entity.Buffer.Capacity)
                .Observe(() => this.Entity.Buffer.Quantity)
                .Do((product, capacity, quantity) => {
                    // Called whenever product, capacity or quantity changes, so the buffer always
                    // shows the three values together.
                    productBuffer.Values(product, quantity, capacity)
                        .Title(Tr.StoredProduct__Title);
                });
            
            // Observe production progress changes
            productionPanel.Observe(() => this.Entity.ProgressDone)
                .Observe(() => this.Entity.WorkedLastTick)
                .Do((progress, worked) => {
                    recipeProgress.Value(progress);
                    // The bar is positive when the mine worked during the last tick and important
                    // otherwise, so a stalled mine stands out.
                    recipeProgress.State(worked ? DisplayState.Positive : DisplayState.Important);
                });

            // Observe recipe changes
            productionPanel.Observe(() => this.Entity.Product)
                .Observe(() => this.Entity.GetProducedWithBonus(this.Entity.ProductionStep))
                .Observe(() => this.Entity.Prototype.ProductionDuration)
                .Observe(() => this.Entity.ProductionStep)
                .Observe(() => this.Entity.MaxProductionSteps)
                .Do((product, quantity, duration, shiftsCurrent, shiftsMax) => {
                    // Output is shown per 60 seconds rather than per production cycle, to match
                    // the "/ 60" clock label next to it.
                    outputDisplay.Value(NormalizeQuantity(quantity, duration), 3);
                    outputDisplay.State(quantity.IsPositive ? DisplayState.Positive : DisplayState.Inactive);

                    shiftsDisplay.Value(shiftsCurrent);
                    // The range is set before the value, so the current step always lies inside
                    // the slider's bounds.
                    shiftsSlider.Range(0, shiftsMax);
                    shiftsSlider.Value(shiftsCurrent);
                    
                    // Expected product
                    recipeOut.IconPath(product.IconPath);
                    recipeOut.Tooltip(product.Strings.Name, true);
                    recipeOut.Value(quantity.Value);

                    // Duration
                    recipeUi.SetDuration(duration);
                });

            productionPanel.Observe(() => this.Entity.Prototype)
                .Observe(() => this.Entity.GetProducedWithBonus(this.Entity.ProductionStep))
                .Observe(() => this.Entity.IsPaused)
                .Observe(() => this.Entity.GetProductionPenalty())
                .Do((proto, produced, isPaused, penalty) => {
                    // The warning shows only while the mine runs with a positive penalty. A paused
                    // mine hides it even if the penalty remains.
                    penaltyWarningLabel.Visible(penalty.IsPositive && !isPaused);
                    if (penalty.IsPositive) {
                        // The scaled amount is converted to the same per-60-seconds basis as the
                        // main output display.
                        PartialQuantity lost = produced.ScaledBy(penalty.InverseTo100());
                        lost = NormalizeQuantity(lost, proto.ProductionDuration);
                        penaltyWarningLabel.Value(Tr.WorldMine_ReducedOutputShort.Format($"<b>{penalty.ToStringRounded()}</b>", $"<b>{lost}</b>"));
                        penaltyWarningLabel.Tooltip(Tr.WorldMine_ReducedOutput.Format($"<b>{penalty.ToStringRounded()}</b>", $"<b>{lost}</b>"), true);
                    }
                });
            
            // Handle shifts slider changes for preview
            shiftsSlider.OnValueChangedForPreview(newShifts => {
                // Preview only rewrites the local displays. Nothing reaches the simulation until
                // OnValueChanged fires.
                PartialQuantity previewProduced = this.Entity.GetProducedWithBonus(newShifts);
                outputDisplay.Value(NormalizeQuantity(previewProduced, this.Entity.Prototype.ProductionDuration));
                shiftsDisplay.Value(newShifts);
                outputDisplay.State(previewProduced.IsPositive ? DisplayState.Positive : DisplayState.Inactive);
            });
            
            // Register shifts slider callback
            shiftsSlider.OnValueChanged(newShifts => {
                // The change is committed as a command keyed by entity id rather than by changing
                // the entity directly.
                this.ScheduleCommand(new SetShiftsCountForMineCmd(this.Entity.Id, newShifts));
            });

            // Reserve Project Panel
            ProductBufferUi reserveBuffer = new ProductBufferUi(false);
            // The estimate label sits in the reserve buffer's right-hand row and is kept so the
            // reserve observer below can update it.
            Label estimateTimeLeftLabel = reserveBuffer.RightRow.AddAndReturn(new Label()).Tooltip(Tr.WorldMine_ReserveEstimate__Tooltip ,true);
            
            // Observe reserve/already mined product changes
            reserveBuffer.Observe(() => this.Entity.Product)
                .Observe(() => this.Entity.QuantityAvailable)
                .Observe(() => this.Entity.Prototype.QuantityAvailable)
                .Do((p, q, c) => {
                    // When either quantity is missing, the buffer keeps its last values; the panel
                    // is hidden for unlimited reserves anyway.
                    if (!q.HasValue || !c.HasValue) { // Unlimited, nothing to show
                        return;
                    }
                    reserveBuffer.Values(p, q.Value, c.Value);
                });

            PanelWithHeader reservePanel = AddPanelWithHeader(reserveBuffer)
                .Title(Tr.ReserveStatus, Tr.WorldMine_ReserveTooltip);
            // The panel is shown only for repaired mines whose reserve is limited.
            reservePanel.ObserveVisible(this, () => !this.Entity.IsReserveUnlimited && this.Entity.IsRepaired);

            reservePanel.Observe(() => this.Entity.Prototype)
                .Observe(() => this.Entity.QuantityAvailable)
                .Observe(() => this.Entity.ProductionStep)
                .Do((proto, left, step) => {
                    estimateTimeLeftLabel.Visible(left.HasValue);
                    if (left.HasValue) {
                        // An empty reserve shows "0" directly, without running the estimate
                        // formula.
                        if (left.Value == Quantity.Zero) {
                            estimateTimeLeftLabel.Value(Tr.WorldMine_ReserveEstimate.Format("0"));
                            return;
                        }
                        // With zero shifts nothing is produced, so no estimate is computed and the
                        // division below never sees a zero divisor.
                        if (step > 0) {
                            // Speed is the number of production cycles per year: ticks in a year
                            // divided by ticks per cycle.
                            Fix64 speed = DurationExtensions.Years(1).Ticks / proto.ProductionDuration.Ticks.ToFix64();
                            // Remaining years equal the reserve divided by yearly output. For
                            // example, 12 cycles a year at step 2 with 5 per step gives 120 a
                            // year, so a reserve of 600 gives 5.0.
                            Fix64 remaining = left.Value.Value / (step * proto.ProducedProductPerStep.Quantity.Value * speed);
                            estimateTimeLeftLabel.Value(
                                Tr.WorldMine_ReserveEstimate.Format(remaining.ToStringRounded(1))
                                );
                        } else {
                            // The text is cleared rather than showing an infinite estimate while
                            // no shifts are assigned.
                            estimateTimeLeftLabel.Value(LocStrFormatted.Empty);
                        }
                    }
                });

            // Top displays and buttons are hidden until the mine is repaired, like the production
            // panel.
            TopLeftDisplays.ObserveVisible(this, () => this.Entity.IsRepaired);
            TopRightButtons.ObserveVisible(this, () => this.Entity.IsRepaired);

            // Repair, ship orders and upgrades
            this.AddRepairPanel();
            this.AddShipOrdersPanel(fleetManager);
            this.AddUpgradePanel();
        }
        
        /// <summary>
        /// Reads the private m_inspectorsImplTypes dictionary from the manager and maps
        /// WorldMapMine to this class. Every world map mine, variable or not, then opens this
        /// inspector. The mapping exists only once an instance has been constructed.
        /// </summary>
        private void RegisterInspector() {
            // Use reflection to access and modify the m_inspectorsImplTypes dictionary
            var inspectorsImplTypesField = AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes");
            // The cast assumes the field is a Dict from type to type. A missing or differently
            // typed field makes this line throw during construction.
            var inspectorsImplTypes = (Mafi.Collections.Dict<System.Type, System.Type>)inspectorsImplTypesField.GetValue(m_inspectorsManager);
            inspectorsImplTypes[typeof(WorldMapMine)] = typeof(VariableMineEntityInspector);
        }
        
        /// <summary>
        /// Renders one dropdown option as a row with a 24 px icon and the product name. A null
        /// product gets a placeholder label instead.
        /// </summary>
        private static Mafi.Unity.UiToolkit.Component.UiComponent ProductOptionFactory(ProductProto product, int index, bool isInDropdown) {
            if (product == null) {
                return new Label("Invalid Product".AsLoc());
            }
            
            Row container = new Row(2.pt()).Add(r => r.Gap(2.pt()).AlignItemsCenter());
            container.Add(new Icon(product.IconPath).Size(24.px()));
            container.Add(new Label(product.Strings.Name));
            
            return container;
        }
        /// <summary>
        /// Converts a per-cycle quantity into a per-60-seconds rate, and tick units cancel out. A
        /// cycle of 30 seconds producing 4 gives 60/30 × 4 = 8.
        /// </summary>
        private static PartialQuantity NormalizeQuantity(PartialQuantity quantity, Duration duration) {
            return 60.Seconds().Ticks * quantity / duration.Ticks;
        }
    }
}
