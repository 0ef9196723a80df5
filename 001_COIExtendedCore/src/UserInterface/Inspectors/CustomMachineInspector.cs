/*
 * Replaces the game's machine inspector with one that shows status, recipes, boost, buffer
 * clearing, reserve and maintenance sections, plus an overclocking panel. The constructor first
 * rewrites the inspectors manager's type table so Machine maps to this class. It then builds every
 * panel once and attaches observers that read the inspected Entity and refresh the widgets.
 * Actions that change the machine go out as scheduled commands. Closure locals such as
 * lastSeenStatus, the recipe row cache and lastSeenVirtualMiningEntity carry state between
 * observers and callbacks. InputUpdate handles the recipe picker shortcuts, and OnActivated
 * refreshes the overclock text and panel visibility each time the inspector is shown.
 */
using System;
using System.Linq;
using Mafi;
using Mafi.Base;
using Mafi.Collections;
using Mafi.Collections.ReadonlyCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Factory.Machines;
using Mafi.Core.Factory.Recipes;
using Mafi.Core.Factory.WellPumps;
using Mafi.Core.Maintenance;
using Mafi.Core.Prototypes;
using Mafi.Core.Products;
using Mafi.Core.Syncers;
using Mafi.Core.Vehicles;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.Ui.Statistics;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Library.FloatingPanel;
using Mafi.Unity.UiToolkit.Themes;
using HarmonyLib;
using COIExtended.Core;
using COIExtended.Core.Factory.Overclocking;
using COIExtended.Core.UserInterface.Components;

namespace COIExtended.Core.UserInterface.Inspectors;
// The game's strings, which Core's own Tr would hide in this namespace.
using Tr = Mafi.Localization.Tr;

#pragma warning disable CS0612 // Type or member is obsolete
[GlobalDependency(RegistrationMode.AsSelf, false, false)]
internal class CustomMachineInspector : BaseInspector<Machine>
{
    /// <summary>
    /// Lower bound for the window width; the recipe layout at the end of the recipes sync never
    /// shrinks the window below it.
    /// </summary>
    private static readonly Px MIN_WIDTH = 650.px();

    public CustomMachineInspector(UiContext context, StatisticsWindow.Controller statisticsController, InspectorsManager inspectorsManager) : base(context) {
        var inspectorMgrType = typeof(InspectorsManager);
        // The manager keeps its entity-type to inspector-type table in a private field, so
        // HarmonyLib reflection reads it by name; the field name must match exactly or GetValue
        // fails.
        var inspectorTypeDictFld = AccessTools.Field(inspectorMgrType, "m_inspectorsImplTypes");
        var inspectorTypeDict = (Dict<Type, Type>)inspectorTypeDictFld.GetValue(inspectorsManager);
        // Plain indexer assignment overwrites any existing Machine entry rather than throwing on a
        // duplicate key.
        inspectorTypeDict[typeof(Machine)] = typeof(CustomMachineInspector);

        base.WindowSize(MIN_WIDTH, Px.Auto); // Sets inspector size.

        // Shared with the status floater below, which only lists missing inputs when the last
        // observed state was WaitingForInput.
        Machine.State lastSeenStatus = Machine.State.Idle;
        // The three observed values arrive together, so a change in any one of them re-runs the
        // whole status choice.
        this.Observe(() => Entity.CurrentState).Observe(() => Entity.Utilization).Observe(() => Entity.SpeedFactor).Do(delegate(Machine.State state, Percent utilization, Percent speedFactor) {
            lastSeenStatus = state;
            switch (state) {
                case Machine.State.Idle:
                    base.Status.AsIdle();
                    break;
                case Machine.State.Broken:
                    base.Status.AsBroken();
                    break;
                case Machine.State.Paused:
                    base.Status.AsPaused();
                    break;
                case Machine.State.NoWorkers:
                    base.Status.AsNoWorkers();
                    break;
                case Machine.State.NoPower:
                    base.Status.AsNoPower();
                    break;
                case Machine.State.NoComputing:
                    base.Status.AsNoComputing();
                    break;
                case Machine.State.WaitingForInput:
                    base.Status.AsWaitingForInput();
                    break;
                case Machine.State.InvalidPlacement:
                    base.Status.As(Tr.EntityStatus__InvalidPlacement, DisplayState.Error);
                    break;
                case Machine.State.OutputFull:
                    base.Status.AsFullOutput();
                    break;
                case Machine.State.NoRecipe:
                    base.Status.As(Tr.EntityStatus__NoRecipe, DisplayState.Error);
                    break;
                case Machine.State.Working:
                    // Partial utilization takes priority over speed. With utilization at 80% the
                    // label shows 80. With full utilization and an overclocked speed factor of
                    // 150% it shows 150, also as a warning.
                    if (utilization < Percent.Hundred) {
                        base.Status.As(Tr.EntityStatus__WorkingPartially.Format(utilization.ToStringRounded()), DisplayState.Warning);
                    }
                    else if (!speedFactor.IsNearHundred) {
                        base.Status.As(Tr.EntityStatus__WorkingPartially.Format(speedFactor.ToStringRounded()), DisplayState.Warning);
                    }
                    else {
                        base.Status.AsWorking();
                    }
                    break;
            }
        });
        // One set is reused for every floater build instead of allocating per hover.
        Set<ProductProto> missingProducts = new();
        base.Status.FloaterInteractive(() => {
            if (lastSeenStatus == Machine.State.WaitingForInput) {
                this.Entity.GetAllMissingInputs(missingProducts);
                if (missingProducts.IsNotEmpty) {
                    // MESSAGE IF WAITING FOR PRODUCT.
                    var messageRow = new Row(2.pt());
                    messageRow.Add(new Label(Tr.EntityStatus__WaitingForProductsTooltip.AppendColon()));
                    messageRow.Add(missingProducts.Select((ProductProto x) => new Icon().Large().Value(x, false)));
                    return messageRow;
                }
            }
            // No floater is shown when the machine isn't waiting or nothing is reported missing.
            return Option<UiComponent>.None;
        });
        base.Status.InfoIconPosition(Label.InfoIconPos.Next);

        // One alert instance is reused; the observer swaps its message and hides it while the
        // message is empty.
        var slowDownNotif = new AlertIndicator.Custom(LocStrFormatted.Empty, "Assets/Unity/UserInterface/General/Speed.svg");

        this.Observe(() => this.Entity.GetSlowDownMessageForUi()).Do(delegate(LocStrFormatted msg) {
            slowDownNotif.Message = msg;
            this.AlertIndicator.CustomNotificationVisible(slowDownNotif, msg.IsNotEmpty);
        });

        // The picker reads assigned and available recipes through delegates, so it always sees the
        // current Entity.
        m_recipePicker = new RecipePicker(this.Context,
            () => this.Entity.RecipesAssigned.AsEnumerable(),
            () => this.Entity.Prototype.Recipes.AsEnumerable(),
            delegate (IRecipeForUi r) {
                // Adding and removing both send the same toggle command. The UI recipe id's value
                // is rewrapped as a RecipeProto.ID.
                this.ScheduleCommand(new MachineToggleRecipeActiveCmd(this.Entity.Id, new RecipeProto.ID(r.Id.Value)));
            },
            delegate (IRecipeForUi r) {
                this.ScheduleCommand(new MachineToggleRecipeActiveCmd(this.Entity.Id, new RecipeProto.ID(r.Id.Value)));
            });

        // Declared before assignment so the boost observer below can capture it.
        UpointsButtonFloater boostBtnFloater;
        var boostBtn = new ButtonIconText(Button.Unity, "Assets/Unity/UserInterface/General/Speed.svg", Tr.BoostMachine__Enable).Toggleable<ButtonIconText>(true).OnClick<ButtonIconText>(delegate {
            this.ScheduleCommand<MachineBoostToggleCmd>(new MachineBoostToggleCmd(this.Entity.Id));
        }, false);

        // MACHINE BOOST/CLEAR FLOATER
        boostBtnFloater = boostBtn.AttachUpointsFloater(false).Title(Tr.BoostMachine__Enable).Desc(Tr.BoostMachine__Tooltip)
            .Cost(VehiclesManager.VEHICLE_RECOVERY_COST);
        boostBtnFloater.AddCostSuffix().Value($"/ 60 {TmpIcon.ClockIcon}".AsLoc());

        // A null BoostCost hides the boost button and leaves the floater's last cost in place;
        // otherwise the title and selected state follow IsBoostRequested.
        this.Observe(() => this.Entity.BoostCost).Observe(() => this.Entity.IsBoostRequested).Do(delegate(Upoints? boostCost, bool isBoosted) {
            if (boostCost.HasValue) {
                boostBtnFloater.Cost(boostCost.Value);
            }
            boostBtnFloater.Title(isBoosted ? Tr.BoostMachine__Disable : Tr.BoostMachine__Enable);
            boostBtn.Selected(isBoosted);
            boostBtn.VisibleForRender(boostCost.HasValue);
        });

        var trashBtn = new ButtonIcon(Button.Unity, "Assets/Unity/UserInterface/General/Trash128.png")
            .OnClick(delegate {
                this.ScheduleCommand<ClearUnusedMachineBuffersCmd>(new ClearUnusedMachineBuffersCmd(this.Entity.Id));
            }, false);
        // The floater explains the discard cost and lists, in trashProductsRow, the products that
        // would be thrown away.
        var trashBtnFloater = trashBtn.AttachUpointsFloater(false);
        trashBtnFloater.Cost(MachineCommandsProcessor.COST_TO_DISCARD_PRODUCTS);
        trashBtnFloater.Desc(Tr.RemoveProductsInBuffers__Tooltip);
        trashBtnFloater.Title(Tr.RemoveProductsInBuffers__Title);

        Row trashProductsRow = trashBtnFloater.AddAndReturn(new Row());
        trashProductsRow.StyleGroup().AlignSelfStretch().MarginTop(2.pt()).Padding(2.pt());
        VerticalDivider trashBtnDivider = new VerticalDivider().MarginLeftRight(2.pt());
        // Emptied by ClearAndReturn before each refill, so quantities from the previous poll never
        // pile up in it.
        Lyst<ProductQuantity> productsCache = new();

        this.ObserveIndexable(() => {
            this.Entity.GetUnusedBuffersToClear(productsCache.ClearAndReturn());
            return productsCache;
        }).Do(delegate (Lyst<ProductQuantity> products) {
            // The divider is hidden together with the button so the footer shows no stray
            // separator when there is nothing to clear.
            trashBtn.Visible(products.IsNotEmpty);
            trashBtnDivider.Visible(products.IsNotEmpty);

            // Regenerate the "clear button row".
            trashProductsRow.Clear();
            foreach (ProductQuantity product in products) {
                trashProductsRow.AddCached<ProductQuantityUi>().Compact().Value(product);
            }
        });

        // No recipes to assign UI.
        Row noRecipeSetUi = new Row().Add(c => c.StyleGroup().AlignSelfStretch().Padding(3.pt()).JustifyItemsCenter());
        noRecipeSetUi.Add(new Label(Tr.NoRecipesAssigned));

        // Find recipes to list.
        RecipesColumn recipes = new RecipesColumn(1.pt()).AlignItemsStretch().MaxHeight(440.px());

        var buttonRowFloaters = new Row();
        buttonRowFloaters.Add(trashBtn);
        buttonRowFloaters.Add(trashBtnDivider);
        // ADD FIRST RECIPE BUTTON
        var addFirstRecipeBtn = new ButtonIconText(Button.Primary, "Assets/Unity/UserInterface/General/PlusThin.svg", Tr.Recipes__SetAction).OnClick(delegate {
            this.m_recipePicker.OpenIn(this);
        }, false);
        buttonRowFloaters.Add(addFirstRecipeBtn);
        // ADD/REMOVE RECIPES BUTTON.
        var addRemoveRecipesBtn = new ButtonIconText("Assets/Unity/UserInterface/General/PlusMinus.svg", Tr.Recipes__SetAction).OnClick(delegate {
            this.m_recipePicker.OpenIn(this);
        }, false);
        buttonRowFloaters.Add(addRemoveRecipesBtn);

        var recipesScroll = new ScrollColumn();
        recipesScroll.Add(recipes);
        // The footer spreads its two children apart: the boost button on one side and the trash
        // and recipe buttons on the other.
        recipesScroll.Add(new PanelFooterRow().BodyAdd(eb => eb.JustifyItemsSpaceBetween(), new UiComponent[] { boostBtn, buttonRowFloaters }));
        this.AddPanelWithHeader(new UiComponent[] { recipesScroll }).Title(Tr.Recipes).TitleTooltip(Tr.Recipes__Tooltip);

        // Overclocking implementation.
        m_overclockPct = new TextField().Label("Current Overclock".AsLoc())
            .ForFieldSetMinWidth(70.px()).ForFieldSetMaxWidth(70.px()).Value((Entity != null) ? this.Entity.SpeedFactor : Percent.Hundred)
            .PaddingTopBottom(5.px()).AlignSelfCenter().SelectAllOnFocus(true)
            .Tooltip("This field sets the value of the current overclock.  Press ENTER to confirm changes.".AsLoc(), true)
            .OnValueChanged(delegate (string newValue) {
            }, false).OnEditEnd(delegate (string newValue) {
                float overclockPercent;
                // Text that is not a number is ignored without sending a command; a number is
                // clamped to the min and max overclock rates as rounded whole percents. The parser
                // gets no maximum, as it reads a value above its maximum as typed in hundredths
                // ("350" would become 3.5, then the minimum).
                if (InputParser.TryParseFloat(newValue, OverclockManager.MIN_OVERCLOCK_RATE.ToIntPercentRounded(), float.MaxValue, out overclockPercent)) {
                    // A number above the maximum rate's rounded whole percent is cut down to that
                    // percent.
                    overclockPercent = Math.Min(overclockPercent, OverclockManager.MAX_OVERCLOCK_RATE.ToIntPercentRounded());
                    Percent speedFactor = OverclockManager.GetOverclockRate(this.Entity);
                    Percent requestedRate = overclockPercent.Percent();
                    // The typed value is compared with the rate OverclockManager reports, so
                    // confirming the value already in effect sends no command.
                    if (speedFactor != requestedRate) {
                        // Set overclock rate here when lost focus.
                        this.ScheduleCommand<OverclockSetOverclockSpeedCmd>(new OverclockSetOverclockSpeedCmd(this.Entity.Id, overclockPercent.Percent()));
                    }
                }
            });

        // The range uses the same rounded whole-percent bounds as the text field and starts at 100
        // until the first SpeedFactor update moves it.
        var overclockSlider = new SliderWithRulerDisplay()
            // StateNeutral makes the slider slightly grey rather than highlighted.
            .StateNeutral().Range((OverclockManager.MIN_OVERCLOCK_RATE.ToIntPercentRounded()), (OverclockManager.MAX_OVERCLOCK_RATE.ToIntPercentRounded())).WithIncrements(50).SetValues(100, false)
            .MaxWidth(85.Percent()).MinWidth(85.Percent()).OnValueChanged(delegate (int newSpeed) {
                // Only a value different from the current overclock rate is sent, so moving the
                // slider to the rate already in effect schedules nothing.
                if (OverclockManager.GetOverclockRate(this.Entity) != newSpeed.Percent()) {
                    this.ScheduleCommand<OverclockSetOverclockSpeedCmd>(new OverclockSetOverclockSpeedCmd(this.Entity.Id, newSpeed.Percent()));
                }
            }).AlignSelfCenter();

        m_overclockingPanel = this.AddPanelWithHeader(new UiComponent[] {
                overclockSlider,
                new HorizontalDivider(),
                m_overclockPct
            }).Title("Overclocking Settings".AsLoc());
        // The panel starts expanded. OnActivated may still hide it when the overclocking
        // technology isn't unlocked.
        m_overclockingPanel.Collapsed(false);

        // Slider and text both follow the machine's SpeedFactor, so a confirmed change shows up in
        // both once the game applies it.
        this.Observe(() => this.Entity.SpeedFactor).Do(delegate(Percent speedFactor) {
            overclockSlider.SetValues(speedFactor.ToIntPercentRounded(), false);
            this.m_overclockPct.SetValue(speedFactor.ToString().AsLoc());
        });

        // Passes the old and new positions from a row drag to the machine as a ReorderRecipeCmd.
        Action<int, int> onReorder = delegate(int oldIdx, int newIdx) {
            this.ScheduleCommand<ReorderRecipeCmd>(new ReorderRecipeCmd(this.Entity.Id, oldIdx, newIdx));
        };
        // Rows are kept per RecipeProto across syncs and across inspected machines, so reassigning
        // a recipe reuses its row instead of building a new one.
        Dict<RecipeProto, CustomMachineRecipeUi> recipesCache = new();

        // Set injection methods.
        Func<IRecipeExecutorForUi> injectForUi = delegate {
            return this.Entity;
        };
        // Runs on sync and rebuilds the column in the assigned order, creating rows only for
        // recipes not yet in the cache.
        this.ObserveIndexable(() => Entity.RecipesAssigned).DoOnSync(delegate (Lyst<RecipeProto> assignedRecipes) {
            recipes.Clear();
            foreach (RecipeProto recipe in assignedRecipes) {
                CustomMachineRecipeUi recipeRow;
                if (!recipesCache.TryGetValue(recipe, out recipeRow)) {
                    recipeRow = new CustomMachineRecipeUi(injectForUi, recipe, onReorder, null, true);
                    recipesCache[recipe] = recipeRow;
                }
                recipes.Add(recipeRow);
            }
            // The column is laid out for the content width left after window chrome. If the
            // returned width plus overhead falls below 650 px, the window stays at 650 px;
            // otherwise it grows to fit.
            Px w = recipes.FinalizeLayout(MIN_WIDTH - Window.WINDOW_WIDTH_OVERHEAD);
            WindowSize((w + Window.WINDOW_WIDTH_OVERHEAD).Max(MIN_WIDTH), Px.Auto);

            addRemoveRecipesBtn.Visible(recipes.IsNotEmpty);
            addFirstRecipeBtn.Visible(recipes.IsEmpty);
            // Add back the "no recipes" if no recipes to show.
            if (recipes.IsEmpty) {
                recipes.Add(noRecipeSetUi);
            }
        });

        // Local product reserve section.
        IVirtualResourceMiningEntity lastSeenVirtualMiningEntity = null;
        ProductBufferUi bufferUi = new ProductBufferUi(false);
        bufferUi.RightRow.Add(new Toggle(true)
                                .Label(Tr.NotifyOnLowReserve)
                                .AlignSelfEnd()
                                .OnValueChanged(delegate (bool isOn) {
                                    this.ScheduleCommand<WellPumpAlertSetEnabledCmd>(new WellPumpAlertSetEnabledCmd(this.Entity.Id, isOn));
                                }).ObserveValue(() => lastSeenVirtualMiningEntity?.NotifyOnLowReserve ?? false));
        PanelWithHeader reservePanel = this.AddPanelWithHeader(new UiComponent[] { bufferUi }).Title(Tr.ReserveStatus);

        // On each entity change the reserve panel is shown, with the entity's description as its
        // tooltip, only when the machine is a virtual resource mining entity.
        this.Observe(() => this.Entity).Do(delegate(Machine machine) {
            lastSeenVirtualMiningEntity = machine as IVirtualResourceMiningEntity;
            if (lastSeenVirtualMiningEntity != null) {
                reservePanel.TitleTooltip(lastSeenVirtualMiningEntity.Description.AsLoc());
            }
            reservePanel.Visible(lastSeenVirtualMiningEntity != null);
        });

        // Product, remaining quantity and capacity fall back to None and zero for other machines,
        // so the hidden buffer UI still gets valid values.
        bufferUi.Observe(() => Option.Create(lastSeenVirtualMiningEntity?.ProductToMine)).Observe(() => lastSeenVirtualMiningEntity?.QuantityLeftToMine ?? Quantity.Zero).Observe(() => lastSeenVirtualMiningEntity?.CapacityOfMine ?? Quantity.Zero).Do(delegate(Option<ProductProto> p, Quantity q, Quantity c) {
            bufferUi.Values(p, q, c, false);
        });

        // Maintenance section.
        Row maintenanceRow = new Row(2.pt()).AlignSelfCenter();
        var maintenanceStatsBtn = new ButtonIconText("Assets/Unity/UserInterface/Toolbar/Stats.svg", Tr.Statistics).Compact().MarginTop(2.pt()).AlignSelfCenter().OnClick(delegate {
            // Opens maintenance statistics without preselecting a product.
            statisticsController.OpenAndShowMaintenanceStats(Option<ProductProto>.None);
        }, false);
        PanelWithHeader maintenancePanel = this.AddPanelWithHeader(new UiComponent[] { maintenanceRow, maintenanceStatsBtn })
            .Title(Tr.GlobalMaintenanceDemand__Title, Tr.GlobalMaintenanceStatus__Tooltip);

        // The maintenance section only makes sense on a depot and is hidden for every other
        // machine.
        this.Observe(() => this.Entity is MaintenanceDepot).DoOnSync(delegate (bool isDepot) {
            maintenancePanel.Visible(isDepot);
        });
        // Buffers are ordered by their product so rows keep a stable order.
        IOrderedEnumerable<IMaintenanceBufferReadonly> sortedBuffers = from x in Context.MaintenanceManager.MaintenanceBuffers
                                                                           orderby x.Product
                                                                           select x;
        // Rows are built once here for the buffers the maintenance manager lists at construction.
        foreach (IMaintenanceBufferReadonly currentBuffer in sortedBuffers) {
            MaintenanceBufferDetailedUi floater = new MaintenanceBufferDetailedUi(this, currentBuffer);
            Display monthlyNeedDisplay = new Display().MinDigits(4);
            ProgressBar bar;
            Row bufferRow = new Row(2.pt());
            bufferRow.Add(delegate (Row c) {
                // Each row is visible only while its product is unlocked, and the hover floater
                // shows detailed buffer information.
                c.StyleGroup().Padding(2.pt()).FloaterInteractive(() => floater).ObserveVisible(maintenancePanel, () => this.Context.UnlockedProtosDbForUi.IsUnlocked(currentBuffer.Product));
            });
            bufferRow.Add(bar = new ProgressBar().AlignSelfStretch().Vertical().Width(10.px()));
            bufferRow.Add(new Icon(currentBuffer.Product, true, false).Large());
            Column nameColumn = new Column(1.pt());
            nameColumn.Add(new Label(currentBuffer.Product.Strings.Name));
            Row monthlyNeedRow = new Row();
            monthlyNeedRow.Add(monthlyNeedDisplay);
            monthlyNeedRow.Add(new Label($" / 60 {TmpIcon.ClockIcon}".AsLoc()));
            nameColumn.Add(monthlyNeedRow);
            bufferRow.Add(nameColumn);
            maintenanceRow.AddAndReturn(bufferRow);

            this.Observe(() => currentBuffer.Quantity).Observe(() => currentBuffer.Capacity).Observe(() => currentBuffer.MonthlyNeededMaintenance).Observe(() => currentBuffer.MonthlyNeededMaintenanceMax)
                .Do(delegate(Quantity quantity, Quantity capacity, PartialQuantity monthlyNeeded, PartialQuantity monthlyNeededMax)
                {
                    // Fill level as a share of capacity. For example, 30 of 100 gives 30%.
                    Percent percent = Percent.FromRatio(quantity.Value, capacity.Value, true);
                    bar.Value(percent);
                    // Below 25% is an error, 25% up to under 50% a warning, and anything higher
                    // neutral. The 30% example above shows as a warning.
                    DisplayState displayState = ((percent < 50.Percent()) ? ((percent < 25.Percent()) ? DisplayState.Error : DisplayState.Warning) : DisplayState.Neutral);
                    // When even the maximum monthly need isn't positive, the bar is greyed out
                    // whatever its fill.
                    if (monthlyNeededMax.IsNotPositive)
                    {
                        displayState = DisplayState.Disabled;
                    }
                    bar.State(displayState);
                    monthlyNeedDisplay.Value(monthlyNeeded);
                    // The monthly need figure is highlighted only while some maintenance is
                    // actually needed.
                    monthlyNeedDisplay.State(monthlyNeeded.IsPositive ? DisplayState.Positive : DisplayState.Disabled);
                });
        }
    }

    /// <summary>
    /// Returns true when a shortcut was consumed here; other input goes to the base inspector.
    /// </summary>
    public override bool InputUpdate() {
        if (Context.ShortcutsManager.IsDown(Context.ShortcutsManager.ToggleRecipesPicker)) {
            if (this.m_recipePicker.IsOpen) {
                this.m_recipePicker.Close();
            }
            else {
                this.m_recipePicker.OpenIn(this);
            }
            return true;
        }
        // The search shortcut only focuses the picker's search while the picker is open; otherwise
        // it falls through to the base handling.
        if (this.m_recipePicker.IsOpen && Context.ShortcutsManager.IsDown(Context.ShortcutsManager.Search)) {
            this.m_recipePicker.FocusSearch();
            return true;
        }
        return base.InputUpdate();
    }

    protected override void OnActivated() {
        // Refreshes the overclock text each time the inspector is shown, because the field's value
        // may have come from a previously inspected machine.
        m_overclockPct.SetValue(Entity.SpeedFactor.ToString().AsLoc());
        if ((Entity?.Context?.ProtosDb) == null) {
            return;
        }
        // The overclocking panel follows the technology's unlocked state. If the technology isn't
        // found in the database, the panel keeps its current visibility.
        var id = Ids.Technology.Overclocking;
        var technology = Entity.Context.ProtosDb.Get(id);
        if (technology.HasValue) {
            m_overclockingPanel.SetVisible(technology.Value.IsUnlockedAndAvailable);
        }
    }

    /// <summary>
    /// Shared by the constructor's observers and OnActivated, which both write the machine's speed
    /// factor into it.
    /// </summary>
    private readonly TextField m_overclockPct;
    private readonly PanelWithHeader m_overclockingPanel;
    /// <summary>
    /// Kept as a field so InputUpdate can open, close and focus the same picker the recipe buttons
    /// use.
    /// </summary>
    private readonly RecipePicker m_recipePicker;
}
#pragma warning restore CS0612 // Type or member is obsolete
