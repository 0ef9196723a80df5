/*
 * Builds the inspector for ThroughputDisplay entities: one panel lists the products the counter
 * has buffered, with a quick-remove button, and a second holds a rotate button, a numeric readout
 * and a tick/month/year toggle. The constructor puts this class into the InspectorsManager's
 * private type map, then wires observers that refresh the UI on each sync. The toggle buttons and
 * updateDigitalDisplay share m_selectedPeriod. Changing it redraws the readout at once, and
 * changes to ItemsTransferredLastMonth redraw it again.
 */
using System;
using Mafi;
using Mafi.Collections;
using Mafi.Collections.ReadonlyCollections;
using Mafi.Core;
using Mafi.Core.Entities.Static;
using Mafi.Core.Prototypes;
using Mafi.Core.Syncers;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using COIExtended.Core.Factory.ThroughputDisplay;
using HarmonyLib;

namespace COIExtended.Core.UserInterface.Inspectors;
// The game's strings, which Core's own Tr would hide in this namespace.
using Tr = Mafi.Localization.Tr;

[GlobalDependency(RegistrationMode.AsEverything, false, false)]
public class ThroughputDisplayInspector
: BaseInspector<ThroughputDisplay>
{
    private readonly Display m_displayInfo;
    private readonly ToggleButtonGroupRow m_timePeriodSelector;
    private TimePeriod m_selectedPeriod;

    public ThroughputDisplayInspector(UiContext context, InspectorsManager inspectorsManager) : base(context)
    {
      // Reflection reaches the manager's private m_inspectorsImplTypes map and assigns this class
      // to the ThroughputDisplay key, so selecting such an entity opens this inspector.
      var field = AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes");
      var inspectorTypes = (Dict<Type, Type>)field.GetValue(inspectorsManager);
      inspectorTypes[typeof(ThroughputDisplay)] = typeof(ThroughputDisplayInspector);

      this.HeaderPanel.RemoveFromHierarchy();
      BufferWithMultipleProductsUi bufferWithMultipleProductsUi = new BufferWithMultipleProductsUi(false);

      // Panel showing the products buffered in the counter
      this.AddPanelWithHeader(bufferWithMultipleProductsUi).Title((LocStrFormatted) Tr.TransportedProducts);
      // One list is reused on every sync and cleared before each fill, so products from earlier
      // syncs never pile up.
      Lyst<ProductQuantity> productsCache = new Lyst<ProductQuantity>();
      this.ObserveIndexable<ProductQuantity>(() =>
      {
        this.Entity.GetAllBufferedProducts(productsCache.ClearAndReturn());
        return productsCache;
      }).Observe<Quantity>(() => this.Entity.MaxBufferSize).DoOnSync((products, amountBuffered) => bufferWithMultipleProductsUi.SetProducts(products, amountBuffered));

      // The entity is passed as a lambda, so the button acts on whichever entity is shown when it
      // is clicked, not the one present at construction.
      BufferWithMultipleProductsExtensions.AddQuickRemoveButton(bufferWithMultipleProductsUi, this.Context.InputScheduler, () => this.Entity);

      // UI for counter settings
      m_selectedPeriod = TimePeriod.PerMonth;
      // "000" is only shown until the first sync writes the real count.
      this.m_displayInfo = new Display("000".AsLoc()).MaxWidth(25.Percent());
      
      // Add toggle button group row for time period selection
      this.m_timePeriodSelector = new ToggleButtonGroupRow();
      // Each button's selected state is observed from m_selectedPeriod, so clicking one button
      // deselects the other two on the next sync.
      this.m_timePeriodSelector.Add(new ButtonText(Button.ToggleGroup, "Per Tick".AsLoc(), (Action) null).ObserveSelected(() => m_selectedPeriod == TimePeriod.PerTick).OnClick(() => setTimePeriod(TimePeriod.PerTick)));
      this.m_timePeriodSelector.Add(new ButtonText(Button.ToggleGroup, "Per Month".AsLoc(), (Action) null).ObserveSelected(() => m_selectedPeriod == TimePeriod.PerMonth).OnClick(() => setTimePeriod(TimePeriod.PerMonth)));
      this.m_timePeriodSelector.Add(new ButtonText(Button.ToggleGroup, "Per Year".AsLoc(), (Action) null).ObserveSelected(() => m_selectedPeriod == TimePeriod.PerYear).OnClick(() => setTimePeriod(TimePeriod.PerYear)));
      
      Row columnsRow = new Row(6.px());
      columnsRow.Add(this.m_displayInfo);
      columnsRow.Add(this.m_timePeriodSelector);
      this.AddPanelWithHeader(new UiComponent[2]
          {
              new ButtonIconText("Assets/Unity/UserInterface/General/Rotate128.png", "Rotate Display".AsLoc())
                .OnClick(rotateDisplay).MaxWidth(25.Percent()),
              columnsRow
          })
          .Title("Counter Settings".AsLoc());

      // Only the monthly count is observed, so the readout is redrawn when that value changes and
      // when the period changes.
      this.Observe<Quantity>(() => this.Entity.ItemsTransferredLastMonth).DoOnSync(updateDigitalDisplay);
    }

    // Method to set the time period
    private void setTimePeriod(TimePeriod period)
    {
        m_selectedPeriod = period;
        // updateDigitalDisplay never reads its argument and reads the entity directly, so passing
        // Zero still shows the current count.
        updateDigitalDisplay(Quantity.Zero); // Update the display based on the new time period
    }

    // Method to update the display based on the selected time period
    private void updateDigitalDisplay(Quantity itemsTransferredLastMonth)
    {
        
       switch (m_selectedPeriod)
       {
           case TimePeriod.PerTick:
               // Display value per tick
               m_displayInfo.SetValue($"{Entity.ItemsTransferredLastMonth.Value / 600f:0.###}".AsLoc());
               break;
           case TimePeriod.PerMonth:
               // Display value per month (original value)
               m_displayInfo.SetValue($"{Entity.ItemsTransferredLastMonth}".AsLoc());
               break;
           case TimePeriod.PerYear:
               // Display value per year (original value * 12)
               m_displayInfo.SetValue($"{Entity.ItemsTransferredLastMonth * 12}".AsLoc());
               break;
           // Reached only if a value outside the three named periods is stored, and then the
           // monthly count is shown.
           default:
               // Fallback to original value
               m_displayInfo.SetValue($"{Entity.ItemsTransferredLastMonth}".AsLoc());
               break;
       }
   }

   private void rotateDisplay()
   {
       AngleDegrees1f currentAngle = this.Entity.DisplayAngle;
       // Adds a quarter turn and normalizes the result, so repeated clicks cycle the display
       // through four orientations.
       AngleDegrees1f newAngle = (currentAngle + AngleDegrees1f.Deg90).Normalized;
       this.Entity.DisplayAngle = newAngle;
   }

   // Time period options:
   private enum TimePeriod { PerTick, PerMonth, PerYear }

}
