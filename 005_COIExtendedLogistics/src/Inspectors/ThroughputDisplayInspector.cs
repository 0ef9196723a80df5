/*
 * Builds the inspector window for a ThroughputDisplay entity. It has a panel listing the products
 * the entity buffers, with a quick-clear button that costs Upoints, and a panel showing its
 * transfer count. All wiring is set up once in the constructor. Observers read entity state on
 * each sync and push it into the UI components, and clicking the button schedules a command
 * instead of changing the entity directly.
 */
using COIExtended.Logistics.Entities;
using HarmonyLib;
using Mafi;
using Mafi.Collections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Factory;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Input;
using Mafi.Core.ModLoading;
using Mafi.Core.Prototypes;
using Mafi.Core.Syncers;
using Mafi.Core.Ui.Animations;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.UiToolkit.Library.Tooltips;
using System;
using System.Collections.Generic;

namespace COIExtended.Logistics.Inspectors
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    internal class ThroughputDisplayInspector : BaseInspector<ThroughputDisplay>
    {
        public ThroughputDisplayInspector(UiContext context, InspectorsManager inspectorsManager) : base(context)
        {
            // Registers itself for ThroughputDisplay, as InspectorManagerPatch hides this mod from the
            // manager's own search.
            ((Dict<Type, Type>)AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes").GetValue(inspectorsManager))[typeof(ThroughputDisplay)] = typeof(ThroughputDisplayInspector);

            // One list is reused on every sync. ClearAndReturn empties it before the entity
            // refills it, so no new list is allocated per update.
            Lyst<ProductQuantity> bufferedProductsCache = new Lyst<ProductQuantity>();

            // The default header panel is removed, so the window begins with the products panel.
            this.HeaderPanel.RemoveFromHierarchy();

            BufferWithMultipleProductsUi productsBufferUi =
                new BufferWithMultipleProductsUi(false);

            this.AddPanelWithHeader(productsBufferUi)
                .Title(Tr.TransportedProducts);

            // The buffered product list and MaxBufferSize are observed together, and both are
            // handed to SetProducts on sync.
            this.ObserveIndexable(() =>
            {
                this.Entity.GetAllBufferedProducts(bufferedProductsCache.ClearAndReturn());
                return bufferedProductsCache;
            }).Observe(() => this.Entity.MaxBufferSize).DoOnSync(productsBufferUi.SetProducts);

            // Places a trash icon at a 4 px offset inside the products panel. A click queues a
            // QuickClearTransportCmd carrying this entity's ID.
            var quickRemoveBtn = new ButtonIcon(Button.Unity, "Assets/Unity/UserInterface/General/Trash128.png", (Action) null)
                .AbsolutePosition(new Px?((Px) 4), new Px?((Px) 4), new Px?(), new Px?(), false)
                .OnClick(() => this.ScheduleCommand<QuickClearTransportCmd>(new QuickClearTransportCmd(this.Entity.Id)));

            productsBufferUi.Add(quickRemoveBtn);

            UpointsButtonFloater quickRemoveBtnFloater = quickRemoveBtn.AttachUpointsFloater().Title(Tr.QuickRemove__Action);

            // The cost and the canRemove flag are read together as one pair. With a cost of zero
            // the button is hidden and the floater keeps its previous cost. With a positive cost
            // the button is shown, and it is enabled only when canRemove is true.
            this.Observe(() =>
            {
                Upoints cost = this.Entity.GetQuickRemoveCost(out bool canRemove);
                return Make.Kvp<Upoints, bool>(cost, canRemove);
            }).Do(result =>
            {
                Upoints cost = result.Key;
                if (cost.IsPositive)
                    quickRemoveBtnFloater.Cost(cost);
                quickRemoveBtn.Visible<ButtonIcon>(cost.IsPositive);
                quickRemoveBtn.Enabled<ButtonIcon>(result.Value);
            });

            IComponentWithText throughputText = new Label();

            this.AddPanelWithHeader((UiComponent) throughputText).Title("Throughput Counter".AsLoc());

            // Prints the observed quantity's raw value with an "items/min" suffix, so a value of
            // 120 is shown as "120 items/min".
            this.Observe(() => Entity.ItemsTransferredLastMonth)
                .DoOnSync(q => throughputText.SetValue($"{q.Value} items/min".AsLoc()));
        }
    }
}
