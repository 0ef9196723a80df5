/*
 * Builds the inspector panel for a fish farm and registers it with the inspectors manager. Each
 * control pairs an observer that copies entity state into it with a handler that only schedules a
 * fish farm command, so the entity stays the source of truth and controls catch up when the change
 * is observed. Dropdowns are set without notifying, so these updates schedule no command again.
 * Observers read this.Entity through lambdas and so follow whichever farm is inspected.
 */
using System;
using System.Linq;
using COIExtended.Core.Prototypes.Buildings.FishFarm;
using Mafi;
using Mafi.Collections;
using Mafi.Core.Products;
using Mafi.Core.Syncers;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using HarmonyLib;

namespace COIExtended.Core.UserInterface.Inspectors;

/// <summary>
/// The fish farm panel: bait on or off, the bait product, the fish of slots A and B, the catch and
/// bait rates, and the buffers. Every change goes through the fish farm commands.
/// </summary>
[GlobalDependency(RegistrationMode.AsEverything, false, false)]
public class FishFarmInspector : BaseInspector<FishFarm>
{
    public FishFarmInspector(UiContext context, InspectorsManager inspectorsManager) : base(context)
    {
        // Registers this inspector for FishFarm in the manager's private type map, as the other
        // inspectors of this mod do.
        var inspectorTypes = (Dict<Type, Type>)AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes").GetValue(inspectorsManager);
        inspectorTypes[typeof(FishFarm)] = typeof(FishFarmInspector);

        // Three states use the built-in paused, no-workers and full-output looks, low catch rate
        // shows a warning with its own text, and every other state shows as working.
        this.Observe(() => this.Entity.CurrentState).Do(state => {
            switch (state) {
                case FishFarm.State.Paused:
                    this.Status.AsPaused();
                    break;
                case FishFarm.State.MissingWorkers:
                    this.Status.AsNoWorkers();
                    break;
                case FishFarm.State.FullOutput:
                    this.Status.AsFullOutput();
                    break;
                case FishFarm.State.LowCatchRate:
                    this.Status.As((LocStrFormatted)Tr.FishFarm_LowCatchRate, DisplayState.Warning);
                    break;
                default:
                    this.Status.AsWorking();
                    break;
            }
        });

        // Clicking flips bait through a command instead of setting the value; the observer below
        // then shows what the entity holds.
        Toggle baitToggle = new Toggle().OnValueChanged(_ => this.ScheduleCommand(new FishFarmToggleBaitCmd(this.Entity.Id)));
        baitToggle.Observe(() => this.Entity.IsBaitEnabled).Do(isOn => baitToggle.Value(isOn));

        Dropdown<ProductProto> baitDropdown = new Dropdown<ProductProto>(productOption);
        baitDropdown.OnValueChanged((product, index) => {
            // Picking the bait already in use schedules nothing.
            if (product != this.Entity.BaitProduct)
                this.ScheduleCommand(new FishFarmSetBaitProductCmd(this.Entity.Id, product.Id));
        });
        // Observing the entity itself rebuilds the option list when another farm is inspected,
        // since the options come from that entity.
        baitDropdown.Observe(() => this.Entity).Observe(() => this.Entity.BaitProduct).Do((entity, bait) => {
            baitDropdown.SetOptions(entity.BaitOptions.Select(b => b.Product));
            baitDropdown.SetValue(bait, notify: false);
        });

        // Both slots share one helper and differ only in the slot sent in the command and the
        // buffer whose product counts as the current fish.
        Dropdown<ProductProto> fishADropdown = fishDropdown(FishFarmSetFishTypeCmd.FishOutputSlot.TypeA, () => this.Entity.FishTypeABuffer.Product);
        Dropdown<ProductProto> fishBDropdown = fishDropdown(FishFarmSetFishTypeCmd.FishOutputSlot.TypeB, () => this.Entity.FishTypeBBuffer.Product);

        Display catchRate = new Display().Tooltip(Tr.FishFarm_CatchRate_Tooltip, true);
        // Each rate is printed with at most two decimals, so 1.5 and 2 show as "A 1.5 / month, B 2
        // / month".
        catchRate.Observe(() => this.Entity.FishTypeAActualCatchPerMonth).Observe(() => this.Entity.FishTypeBActualCatchPerMonth)
            .Do((a, b) => catchRate.Value($"A {a.Value.ToDouble():0.##} / month, B {b.Value.ToDouble():0.##} / month".AsLoc()));
        Display baitRate = new Display().Tooltip(Tr.FishFarm_BaitUsageRate_Tooltip, true);
        // With bait off the line reads 0 / day whatever the prototype's bait per day is.
        baitRate.Observe(() => this.Entity.IsBaitEnabled).Observe(() => this.Entity.Prototype.BaitPerDay)
            .Do((isOn, perDay) => baitRate.Value(isOn ? $"{perDay} / day".AsLoc() : "0 / day".AsLoc()));

        AddPanelWithHeader(
            new Row().Add(new Label((LocStrFormatted)Tr.FishFarm_BaitUsage_Title).Tooltip(Tr.FishFarm_BaitUsage_Tooltip, true)).Add(baitToggle),
            new Row().Add(new Label((LocStrFormatted)Tr.FishFarm_BaitSelection_Title).Tooltip(Tr.FishFarm_BaitSelection_Tooltip, true)).Add(baitDropdown),
            new Row().Add(new Label((LocStrFormatted)Tr.FishFarm_FishTypeA_Title).Tooltip(Tr.FishFarm_FishTypeA_Tooltip, true)).Add(fishADropdown),
            new Row().Add(new Label((LocStrFormatted)Tr.FishFarm_FishTypeB_Title).Tooltip(Tr.FishFarm_FishTypeB_Tooltip, true)).Add(fishBDropdown),
            catchRate,
            baitRate
        ).Title((LocStrFormatted)Tr.FishFarm_Title, (LocStrFormatted)Tr.FishFarm_TitleTooltip);

        AddPanelWithHeader(bufferUi(() => this.Entity.BaitInputBuffer), bufferUi(() => this.Entity.FishTypeABuffer), bufferUi(() => this.Entity.FishTypeBBuffer))
            .Title("Stored products".AsLoc());
    }

    /// <summary>
    /// Lists every fish; one that needs a higher tier than the farm's is refused by the farm, and
    /// the slot keeps its fish.
    /// </summary>
    private Dropdown<ProductProto> fishDropdown(FishFarmSetFishTypeCmd.FishOutputSlot slot, Func<ProductProto> current)
    {
        Dropdown<ProductProto> dropdown = new Dropdown<ProductProto>(productOption);
        // Options are every product with a fishing param, not only those this farm can catch, and
        // unlike the bait list they are set once.
        dropdown.SetOptions(this.Context.ProtosDb.All<ProductProto>().Where(p => p.GetParam<FishingProductParam>().HasValue));
        dropdown.OnValueChanged((product, index) => {
            if (product != current())
                this.ScheduleCommand(new FishFarmSetFishTypeCmd(this.Entity.Id, product.Id, slot));
            // A refused fish leaves the slot as it was, so the dropdown shows the fish it holds.
            dropdown.SetValue(current(), notify: false);
        });
        // Setting without notify keeps this update from being sent back as a command.
        dropdown.Observe(current).Do(fish => dropdown.SetValue(fish, notify: false));
        return dropdown;
    }

    private static ProductBufferUi bufferUi(Func<Mafi.Core.IProductBuffer> buffer)
    {
        ProductBufferUi ui = new ProductBufferUi(false);
        // The buffer is passed as a function and re-read on each check, so the view follows the
        // current entity and redraws when product, quantity or capacity changes.
        ui.Observe(() => buffer().Product).Observe(() => buffer().Quantity).Observe(() => buffer().Capacity)
            .Do((product, quantity, capacity) => ui.Values(product, quantity, capacity));
        return ui;
    }

    private static UiComponent productOption(ProductProto product, int index, bool isInDropdown)
        => new Label(product.Strings.Name);
}
