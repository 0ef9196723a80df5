/*
 * Builds the inspector for storage buildings. It adds direct numeric editing of capacity and of
 * the import, export and output percentages, next to the usual product picker, buffer sliders,
 * priorities, retired-waste output, alert button and truck-assignment panels. All UI is built in
 * the constructor, which also rewires the inspectors manager's type map so Storage entities open
 * this class. Observe callbacks push entity state into the controls whenever a watched value
 * changes. Text fields validate on every edit but apply only on Enter, while sliders apply at
 * once. Buffer and entity values are written through the UniversalSetPrivateProperty helper by
 * member name. Product, clearing, quick-remove and toggle actions are scheduled as input commands
 * instead. CustomUpdateFieldsAndImportExportSliders is the shared refresh, run after percentage
 * edits, on activation and on observed changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Core.Buildings.Storages;
using Mafi.Core.Buildings.Storages.NuclearWaste;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Priorities;
using Mafi.Core.Input;
using Mafi.Core.Vehicles;
using Mafi.Core.Vehicles.Trucks;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Base;
using COIExtended.Cheats.UI;
using Mafi.Core.Entities.Static;
using Mafi.Core;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using COIExtended.StoragePlus.Extensions;
using HarmonyLib;
using Product = Mafi.Core.Products.Product;
using System.Reflection;
using Mafi.Collections;
using Mafi.Core.Syncers;

namespace COIExtended.StoragePlus
{
    /// <summary>
    /// The attribute registers the class under its own type, so the dependency container builds it
    /// and supplies the constructor's services.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class StoragePlusInspector : BaseInspector<Storage>
    {

        #region Variables and Setup


        #region Fields
        /// <summary>
        /// Capacity entry. Its text must parse as a non-negative int, and it is applied to the
        /// buffer and entity only when Enter is pressed.
        /// </summary>
        private readonly TextField m_capacityField;
        /// <summary>
        /// Import threshold entry in whole percent, 0–100, applied on Enter through
        /// setBufferPercent.
        /// </summary>
        private readonly TextField m_importEntryField;
        /// <summary>
        /// Export threshold entry in whole percent, 0–100, applied on Enter through
        /// setBufferPercent with the same coupling rules as the slider.
        /// </summary>
        private readonly TextField m_exportEntryField;
        /// <summary>
        /// Output-to-belt entry, 0–100. Unlike import and export, it writes TransportFromPercent on
        /// the entity, not on the buffer.
        /// </summary>
        private readonly TextField m_transportEntryField;
        /// <summary>
        /// "Make Default" toggle. When it is on, a capacity is also written to the storage
        /// prototype, both when the toggle is switched on and when capacity is confirmed with
        /// Enter.
        /// </summary>
        private readonly Toggle m_applyToAll;
        /// <summary>
        /// "Allow All" toggle, read by ProductsInStorageType to widen the picker to every product
        /// of the storage's product type, locked ones included.
        /// </summary>
        private readonly Toggle m_allowAllStorage;
        /// <summary>
        /// Import slider added to the buffer display's slider column. It is set in the constructor
        /// and refreshed by CustomUpdateFieldsAndImportExportSliders.
        /// </summary>
        private readonly BufferSlider m_importSlider;
        private readonly BufferSlider m_exportSlider;
        private readonly BufferSlider m_transportSlider;
        #endregion


        /// <summary>
        /// Every component and observer is created here. The sliders are assigned before the
        /// observers that refresh them are registered. Entity is read with ?. in the field setup
        /// because it may not be assigned yet during construction.
        /// </summary>
        public StoragePlusInspector(
            UiContext context,
            VehicleBuffersRegistry vehicleBuffersRegistry,
            AssignedBuildingsHighlighter highlighter,
            BuildingsAssigner buildingsAssigner,
            InspectorsManager inspectorsManager)
          : base(context)
        {
            // NEW: Override the default StorageInspector registration to StoragePlusInspector using Reflection
            FieldInfo registeredInspectorsReflectionObject = AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes");
            // Reads the private m_inspectorsImplTypes map of InspectorsManager by name. The map is
            // keyed by entity type and holds the inspector type to create for it.
            Dict<Type, Type> registeredInspectorsCollection = (Dict<Type, Type>)registeredInspectorsReflectionObject.GetValue(inspectorsManager);

            // Overwrites the Storage entry so later lookups for Storage resolve to this class.
            // Each construction writes the same value again.
            registeredInspectorsCollection[typeof(Storage)] = typeof(StoragePlusInspector);

            // --- Product picker (replaces pile picker) ---
            SingleProductPickerUi storageProductPicker = new SingleProductPickerUi(
              () => ProductsInStorageType(),
              p => this.Entity.AssignProduct(p),
              () => this.Entity.StoredProduct,
              () => this.ScheduleCommand<StorageClearProductCmd>(new StorageClearProductCmd(this.Entity)),
              Tr.StoredProduct__NothingStored,
              showSwitchButton: false, // storage cannot switch without losing something
              showSelectButtonAlways: true // always visible for storage
            );


            // --- Quick-remove button (storage-only) ---
            Label trashTooltip = new Label();
            // Quick removal is scheduled as a command, not applied directly. Its cost and enabled
            // state come from the quick-remove observer below.
            ButtonTextUpoints quickRemoveButton = new ButtonTextUpoints(Tr.QuickRemove__Action).Compact()
              .OnClick(() => ScheduleCommand<StorageQuickRemoveProductCmd>(new StorageQuickRemoveProductCmd(Entity)));

            // This row is hidden whenever the quick-remove cost is not positive, so no zero price
            // is shown.
            Row quickRemoveRow = new Row(2.pt());
            quickRemoveRow.Add(quickRemoveButton);

            // Content of the floater that opens from the trash button. The label text is swapped
            // by the CleaningInProgress observer.
            Column trashFloater = new Column(2.pt()) { trashTooltip, quickRemoveRow }.MaxWidth(350.px());

            // --- Trash/clear button with floater tooltip ---
            ButtonIcon trashButton = storageProductPicker.AddTrashButton().Toggleable()
              .OnClick(() => ScheduleCommand<StorageClearProductCmd>(new StorageClearProductCmd(Entity)))
              .FloaterInteractive(() => trashFloater);


            // --- Import/Export input fields ---
            this.m_capacityField = ExtendedUIExtensions.NewStorageTextField()
                .Label("Capacity".AsLoc()).Tooltip(
                Loc.Str("StoragePlusCapacityTooltip", "Adjust the storage capacity of this specific storage by entering a new number in the field.", "Added by COI:E StoragePlus Mod")
            ).Text(this.Entity?.Capacity.ToString()).ClearFocusOnEscape().OnValueChanged(this.m_capacityField_TextEdited).OnReturn(this.m_capacityField_EnterKey);

            // The starting text may be null when Entity is unset. The real values are written by
            // the refresh on activation and by the percentage observer.
            this.m_importEntryField = ExtendedUIExtensions.NewStorageTextField()
                .Label("Import".AsLoc()).Tooltip(
                    Loc.Str("StoragePlusImportTooltip", "Allows manual adjustment of import values by entering a value in this field", "Added by COI:E StoragePlus Mod")
                ).Text(this.Entity?.ImportUntilPercent.ToString()).OnValueChanged(this.m_importEntryField_TextEdited).OnReturn(this.m_importEntryField_EnterKey);
            
            this.m_exportEntryField = ExtendedUIExtensions.NewStorageTextField()
                .Label("Export".AsLoc()).Tooltip(
                Loc.Str("StoragePlusExportTooltip", "Allows manual adjustment of export values by entering a value in this field.", "Added by COI:E StoragePlus Mod")
            ).Text(this.Entity?.ExportFromPercent.ToString()).OnValueChanged(this.m_exportEntryField_TextEdited).OnReturn(this.m_exportEntryField_EnterKey);
            
            this.m_transportEntryField = ExtendedUIExtensions.NewStorageTextField()
                .Label("Outputs".AsLoc()).Tooltip(
                Loc.Str("StoragePlusTransportTooltip", "Allows manual adjustment of transport values by entering a value in this field.", "Added by COI:E StoragePlus Mod")
            ).Text(this.Entity?.TransportFromPercent.ToString()).OnValueChanged(this.m_transportEntryField_TextEdited).OnReturn(this.m_transportEntryField_EnterKey);
            
            // First row of the Storage Plus panel: capacity, import, export and outputs fields,
            // with dividers between them.
            UiComponent row1 = new UiComponent[] { this.m_capacityField, new VerticalDivider(),
            this.m_importEntryField, new VerticalDivider(), this.m_exportEntryField, new VerticalDivider(), this.m_transportEntryField}.StartNewRow();

            // Both toggles are pinned to 22% width so they line up in the second row. Switching
            // this one on writes the typed capacity to the prototype.
            this.m_applyToAll = new Toggle().Label("Make Default".AsLoc()).Tooltip("Make this capacity the default for this Prototype.".AsLoc()).OnValueChanged(this.m_applyCapacityToAllStorage).MinWidth(22.Percent()).MaxWidth(22.Percent());
            this.m_allowAllStorage = new Toggle().Label("Allow All".AsLoc()).Tooltip("Allow any compatible product to be stored in this storage.".AsLoc()).MinWidth(22.Percent()).MaxWidth(22.Percent());
            // The "Allow All" toggle has no change handler. Its value is only read when the picker
            // asks for products.
            UiComponent row2 = new UiComponent[]{this.m_applyToAll, new VerticalDivider(),m_allowAllStorage}.StartNewRow();

            #region Sync targets
            // Cost and active flag are packed into one pair, so a single observer reacts when
            // either changes.
            this.Observe<KeyValuePair<Upoints, bool>>(
              () => new KeyValuePair<Upoints, bool>(
                Entity.GetQuickRemoveCost(out bool isActionActive), isActionActive))
            .Do(result =>
            {
                // The cost is only pushed when it is positive. Otherwise the row is hidden on the
                // next line and the old cost is left in place.
                if (result.Key.IsPositive)
                    quickRemoveButton.SetCost(result.Key);
                quickRemoveRow.Visible(result.Key.IsPositive);
                // The button stays visible but disabled while the quick-remove action is not
                // active.
                quickRemoveButton.Enabled(result.Value);
            });

            // The trash button stays selected while cleaning runs, and its floater text switches
            // between the active and idle clear tooltips.
            this.Observe<bool>(() => Entity.CleaningInProgress).Do(isCleaning =>
            {
                trashButton.Selected(isCleaning);
                trashTooltip.Value(isCleaning
                    ? Tr.StoredProduct__ClearActive_Tooltip
                    : Tr.StoredProduct__Clear_Tooltip);
            });

            // --- Buffer display with import, export and output sliders ---
            BufferWithSlider bufferDisplay = new BufferWithSlider(true, false);
            // Takes the private m_slidersColumn out of BufferWithSlider so the three extra sliders
            // appear inside the display's own layout.
            Column slidersColumn = bufferDisplay.UniversalGetPrivateProperty<Column>("m_slidersColumn");

            // Belt output slider, 0–100. Moving it writes TransportFromPercent straight to the
            // entity.
            BufferSlider beltLimitSlider = new BufferSlider(true, false, false, Tr.StoredProduct__OutputToBeltSliderLabel, 100).StyleAsBeltLimit();
            slidersColumn.AddAndReturn(beltLimitSlider);
            beltLimitSlider.OnValueChanged(this.OnTransportSliderValueChanged);
            this.m_transportSlider = beltLimitSlider;

            // Truck import slider, 0–100. Moving it goes through setBufferPercent without a field,
            // so no range message is shown.
            BufferSlider truckImportSlider = new BufferSlider(true, false, false, Tr.StoredProduct__ImportSliderLabel, 100).StyleAsTruckImport();
            slidersColumn.AddAndReturn(truckImportSlider);
            truckImportSlider.OnValueChanged(this.OnImportSliderValueChanged);
            this.m_importSlider = truckImportSlider;

            // Truck export slider. It differs from the import slider in its second constructor
            // flag and its export styling.
            BufferSlider truckExportSlider = new BufferSlider(true, true, false, Tr.StoredProduct__ExportSliderLabel, 100).StyleAsTruckExport();
            slidersColumn.AddAndReturn(truckExportSlider);
            truckExportSlider.OnValueChanged(this.OnExportSliderValueChanged);
            this.m_exportSlider = truckExportSlider;

            // Each truck slider gets the other as its opposite, so the slider component can
            // coordinate the pair.
            truckImportSlider.OppositeSlider = truckExportSlider;
            truckExportSlider.OppositeSlider = truckImportSlider;

            // The updater receives lambdas rather than values, so it always reads the current
            // product, entity and capacity when it queries the vehicle buffers registry.
            bufferDisplay.SetupPendingBarsUpdater(vehicleBuffersRegistry,
                () => this.Entity.StoredProduct,
                () => this.Entity,
                () => this.Entity.Capacity);

            // When the stored product changes, the product icon is set on all three sliders and
            // the product name on the display. The belt slider is hidden while nothing is stored.
            this.Observe<Option<ProductProto>>(() => this.Entity.StoredProduct).Do(
              stored =>
              {
                  if (stored.HasValue)
                  {
                      this.m_importSlider.ProductIcon(stored.Value);
                      this.m_exportSlider.ProductIcon(stored.Value);
                      this.m_transportSlider.ProductIcon(stored.Value);
                      bufferDisplay.ProductName(
                        (LocStrFormatted)stored.Value.Strings.Name);
                  }
                  else
                  {
                      bufferDisplay.ProductName((LocStrFormatted)Tr.StoredProduct__NothingStored);
                  }
                  this.m_transportSlider.Visible(stored.HasValue);
              });

            // With a positive quantity, the trash button is shown and the switch button hidden.
            // With zero stored, it is the other way round.
            this.Observe<Quantity>(() => this.Entity.CurrentQuantity)
              .Observe<Quantity>(() => this.Entity.Capacity)
              .Do((q, c) =>
              {
                  bufferDisplay.Values(q, c);
                  trashButton.Visible(q.IsPositive);
                  storageProductPicker.SwitchButton.Visible(!q.IsPositive);
              });

            // All three sliders are enabled or disabled together, following the entity's
            // CanMoveSlider.
            this.Observe<bool>(() => this.Entity.CanMoveSlider()).Do(canMoveSlider =>
            {
                truckImportSlider.Enabled = canMoveSlider;
                truckExportSlider.Enabled = canMoveSlider;
                beltLimitSlider.Enabled = canMoveSlider;
            });

            // Watches product presence, capacity and the three percentages. Any change runs the
            // full refresh, which re-reads the buffer itself, so the lambda's parameters are not
            // used. This also keeps the text fields in step after slider moves.
            this.Observe<bool>(() => this.Entity.StoredProduct.HasValue)
                .Observe<Quantity>(() => this.Entity.Capacity)
                .Observe<Percent>(() => this.Entity.ImportUntilPercent).Observe<Percent>(() => this.Entity.ExportFromPercent)
                .Observe<Percent>(() => this.Entity.TransportFromPercent).Do(
                    (hasProduct, capacity, importPercent, exportPercent, transportPercent) => 
                    {
                        CustomUpdateFieldsAndImportExportSliders();
                    }
            );

            #endregion

            // Storage Plus panel holding the two rows of custom controls.
            this.AddPanelWithHeader(new UiComponent[2]
            {
                row1,
                row2
            }).Title("Storage Plus".AsLoc(), "Options added by the Storage Plus mod.".AsLoc());

            #region Basic storage product handling buttons

            // Priority toggles are bound by the property names "ImportPrio" and "ExportPrio",
            // given as strings.
            CustomPriorityToggleForBuffer storagePrio = new CustomPriorityToggleForBuffer(this.Context.InputScheduler, () => this.Entity, "ImportPrio", "ExportPrio", Tr.ImportPriority__StorageTooltip, Tr.ExportPriority__StorageTooltip);
            this.AddPanelWithHeader(new UiComponent[1]
            {
                new Row(4.pt())
                {
                    {
                        (Row row) => row.AlignItemsStart()
                    },
                    storageProductPicker.MarginTop(2.pt()),
                    bufferDisplay.Fill(),
                    storagePrio
                }
            }).Title(Tr.StoredProduct__Title, Tr.StoredProduct__Tooltip);
            #endregion

            #region Retired waste buffer

            // Retired-waste output is only filled for nuclear waste storage. Other storages give
            // no RetiredWaste value, so the panel stays hidden.
            ProductBufferUi retiredBuffer = new ProductBufferUi(false);
            StatusDisplay retiredLabel = new StatusDisplay();

            // Checked when DoNotSendRetiredWasteToOutputPort is false. For any other storage, the
            // as-cast gives null, null == false is false, and the toggle shows unchecked. Each
            // change schedules the toggle command whatever the new value c is.
            retiredBuffer.RightRow.Add(
                new Toggle().Label(Tr.OutputThisProductOnly)
                    .Tooltip(Tr.OutputThisProductOnly__Tooltip)
                    .AlignSelfCenter()
                    .ObserveValue(() => (Entity as NuclearWasteStorage)?.DoNotSendRetiredWasteToOutputPort == false)
                    .OnValueChanged(c =>
                        ScheduleCommand<NuclearWasteStorageToggleOutputPortCmd>(new NuclearWasteStorageToggleOutputPortCmd(Entity))
                    ));

            // Footer holding the next-disposal label. It is shown only while years remain before
            // the first waste is retired.
            PanelFooterRow retiredFooter = new PanelFooterRow().BodyAdd(row => row.JustifyItemsCenter()
            , retiredLabel.StateImportant());

            // Buffer and footer share a column with a 2pt gap. Visibility follows RetiredWaste
            // below.
            PanelWithHeader retiredPanel = AddPanelWithHeader((Column c) => c.Gap(2.pt()), retiredBuffer, retiredFooter)
                    .Title(Tr.OutputsTitle, Tr.RetiredWaste__Tooltip);

            // The panel is shown only while RetiredWaste has a value, and the buffer is then drawn
            // against the storage's capacity.
            this.Observe<ProductQuantity?>(() => this.Entity.RetiredWaste).Observe<Quantity>(() => this.Entity.Capacity).Do(
                (pq, capacity) =>
                {
                    retiredPanel.Visible(pq.HasValue);
                    if (pq.HasValue)
                        retiredBuffer.Values(pq.Value.Product, pq.Value.Quantity, capacity, false);
                });

            // Years is null for non-nuclear storage. null > 0 is false, so the footer hides, and
            // the label is only formatted when a value exists.
            this.Observe(() => (this.Entity as NuclearWasteStorage)?.YearsUntilFirstWasteGetsRetired()).Do(
                years =>
                {
                    retiredFooter.Visible(years > 0);
                    if(years.HasValue)
                        retiredLabel.Value(Tr.RetiredWaste__NextDisposal.Format(Tr.NumberOfYears.Format(years.Value)));
                });

            #endregion

            // Assigned trucks enforcement UI
            this.AddBuildingsAssignerForExportImport<Storage>(highlighter, buildingsAssigner, Tr.AssignedForLogistics__ExportTooltipGeneral, Tr.AssignedForLogistics__ImportTooltipGeneral);
            // Alert button placed among the inspector's top-right buttons.
            ButtonIcon alertButton = StorageAlertUi.CreateStorageAlertBtn<Storage>(this);
            TopRightButtons.Add(alertButton);
            // GetOrThrow throws if the CustomRoutes technology proto is not in the database.
            Proto routesTech = context.ProtosDb.GetOrThrow<Proto>(IdsCore.Technology.CustomRoutes);
            // Truck assigner panel. Its enforce toggle is shown only when vehicles are assigned,
            // and the whole panel only once the routes technology is unlocked.
            PanelWithHeader assignedTrucksPanel = this.AddVehicleAssigner<Storage, TruckProto>(Tr.AssignedTrucks__Title, Tr.AssignedTrucks__Building_Tooltip);
            assignedTrucksPanel.BodyAdd(new PanelFooterRow()
            .BodyAdd(row => row.JustifyItemsCenter(), new Toggle().Label(Tr.AssignedTrucksEnforce__Title)
            .Tooltip(Tr.AssignedTrucksEnforce__Tooltip).ObserveValue<Toggle>(() => this.Entity.AreOnlyAssignedVehiclesAllowed)
            .OnValueChanged(isOn => this.Context.InputScheduler.ScheduleInputCmd<ToggleEnforceAssignedVehiclesForEntityCmd>(new ToggleEnforceAssignedVehiclesForEntityCmd(this.Entity, isOn))))
            .ObserveVisible<PanelFooterRow>(this, () => this.Entity.VehiclesTotal() > 0))
            .ObserveVisible<PanelWithHeader>(this, () => this.Context.UnlockedProtosDbForUi.IsUnlocked(routesTech));
        }
        #endregion

        #region Class Functions and Routines

        #region Override Functions

        /// <summary>
        /// Refreshes as soon as the inspector opens for an entity, so the fields and sliders show
        /// that entity's buffer rather than construction-time text.
        /// </summary>
        protected override void OnActivated()
        {
            CustomUpdateFieldsAndImportExportSliders();
        }

        #endregion

        #region Storage Plus Actions

        /// <summary>
        /// Pushes the buffer's capacity and percentages into the sliders through the shared
        /// BufferWithSlider helper, then into the text fields. An empty Buffer option leaves every
        /// control untouched.
        /// </summary>
        private void UpdateFieldsAndImportExportSliders()
        {
            if (this.Entity == null)
                return;
            // "Buffer" is read by name as an Option. It has no value when no product is set up for
            // logistics.
            Option<LogisticsBuffer> propertyValue = this.Entity.UniversalGetPrivateProperty<Option<LogisticsBuffer>>("Buffer");
            if (!propertyValue.HasValue)
                return;
            LogisticsBuffer buffer = propertyValue.Value;
            // The capacity's positivity is passed as a flag, so a zero-capacity buffer is treated
            // differently by the helper.
            BufferWithSlider.UpdateImportExportSlidersHelper(m_importSlider, m_exportSlider, m_transportSlider, buffer.Capacity.IsPositive, buffer.Capacity, buffer.ImportUntilPercent, buffer.ExportFromPercent, Entity.TransportFromPercent);
            m_capacityField.SetValue(buffer.Capacity.ToString().AsLoc());
            m_importEntryField.SetValue(buffer.ImportUntilPercent.ToString().AsLoc());
            m_exportEntryField.SetValue(buffer.ExportFromPercent.ToString().AsLoc());
            m_transportEntryField.SetValue(Entity.TransportFromPercent.ToString().AsLoc());
        }

        /// <summary>
        /// By reusing this method and not calling itself programmatically, we avoid triggering unintended StackOverflow errors.
        /// </summary>
        private void CustomUpdateFieldsAndImportExportSliders()
        {
            if (this.Entity == null)
                return;
            // Same read of the private "Buffer" as elsewhere. An empty Option means there is no
            // product to import or export.
            Option<LogisticsBuffer> propertyValue = this.Entity.UniversalGetPrivateProperty<Option<LogisticsBuffer>>("Buffer");
            if (!propertyValue.HasValue)
            {
                // Without a buffer, the sliders are hidden and the four fields and "Make Default"
                // are disabled, so nothing can be edited.
                this.m_importSlider.Hide(); //Indicate Invalid Item Type Selected for Import/Export
                this.m_exportSlider.Hide();
                this.m_transportSlider.Hide();
                this.m_capacityField.Enabled(false);
                this.m_importEntryField.Enabled(false);
                this.m_exportEntryField.Enabled(false);
                this.m_transportEntryField.Enabled(false);
                this.m_applyToAll.Enabled(false);
            }
            else
            {
                LogisticsBuffer buffer = propertyValue.Value;
                // A buffer with a null product hides the sliders and returns early, leaving the
                // fields' enabled state and text as they were.
                if (buffer.Product == null)
                {
                    m_importSlider.Hide();
                    m_exportSlider.Hide();
                    m_transportSlider.Hide();
                    return;
                }
                this.m_capacityField.Enabled(true);
                this.m_importEntryField.Enabled(true);
                this.m_exportEntryField.Enabled(true);
                this.m_transportEntryField.Enabled(true);
                this.m_allowAllStorage.Enabled(true);
                this.m_applyToAll.Enabled(true);

                Quantity capacity = buffer.Capacity;
                // Percents are rounded to whole numbers for the sliders and the visibility checks.
                // An ImportUntilPercent of 40% gives import 40.
                int import = buffer.ImportUntilPercent.ToIntPercentRounded();
                int export = buffer.ExportFromPercent.ToIntPercentRounded();
                int transport = Entity.TransportFromPercent.ToIntPercentRounded();
                m_importSlider.Value(import, capacity);
                m_exportSlider.Value(export, capacity);
                m_transportSlider.Value(transport, capacity);

                m_capacityField.SetValue(buffer.Capacity.ToString().AsLoc());
                m_importEntryField.SetValue(buffer.ImportUntilPercent.ToString().AsLoc());
                m_exportEntryField.SetValue(buffer.ExportFromPercent.ToString().AsLoc());
                m_transportEntryField.SetValue(Entity.TransportFromPercent.ToString().AsLoc());
                
                // Slider visibility rules. With import 0 and export 0, only export is shown. With
                // import 100 and export 100, only import is shown. Any other pair shows both.
                // Example: after entering import 60, setBufferPercent forces export to 100, so
                // import 60 and export 100 fall to the last branch.
                if (import == 0 && export == 0)
                {
                    m_importSlider.Hide();
                    m_exportSlider.Show();
                }
                else if (import == 100 && export == import)
                {
                    m_importSlider.Show();
                    m_exportSlider.Hide();

                }
                else
                {
                    m_importSlider.Show();
                    m_exportSlider.Show();
                }
                // The belt output slider is always shown once a product buffer exists.
                m_transportSlider.Show();

            }
        }

        /// <summary>
        /// Resolves the list of products to display in the picker.
        /// </summary>
        private IEnumerable<ProductProto> ProductsInStorageType()
        {
            // The product type is taken from the first storable product. First() throws if the
            // prototype lists none.
            ProductType type = Entity.Prototype.StorableProducts.First().Type;

            // The ?. covers the picker asking for products before the toggle exists.
            if (m_allowAllStorage?.GetValue() == true)
            {
                // With "Allow All" on, every product proto of that type is offered, including
                // locked ones. Otherwise only unlocked storable products are offered.
                return Context.ProtosDb.All<ProductProto>().Where(proto => proto.Type == type);
            }
            else
                return Context.UnlockedProtosDbForUi.FilterUnlocked(Entity.Prototype.StorableProducts).Where(proto => proto.Type == type);
        }

        /// <summary>
        /// Applies one percentage to the buffer by property name, then refreshes. The range check
        /// runs only when a field is passed, so slider calls with no field skip it and get no error
        /// message.
        /// </summary>
        private void setBufferPercent(string propertyName, int percent, TextField field = null)
        {
            if (field != null && (percent < 0 || percent > 100))
            {
                field.MarkAsError(true, "Valid numbers are 0-100.".AsLoc());
                return;
            }

            Option<LogisticsBuffer> propertyValue = this.Entity.UniversalGetPrivateProperty<Option<LogisticsBuffer>>("Buffer");
            // Without a buffer there is nothing to set. Only field-driven calls show the message.
            if (propertyValue == null || !propertyValue.HasValue) // No Product - Nothing to import/export
            {
                field?.MarkAsError(true, "No valid product selected.".AsLoc());
                return;
            }
            LogisticsBuffer buffer = propertyValue.Value;
            // An active cleaning mode on the buffer is switched off before any threshold changes.
            if (buffer.CleaningMode)
            {
                buffer.UniversalSetPrivateProperty("CleaningMode", false);
            }

            switch (propertyName)
            {
                // A positive import pushes export to 100%, and a positive export pushes import to
                // 0%, so the two thresholds never overlap. Example: export 70 gives import 0 and
                // export 70. Entering 0 leaves the other value alone.
                case "ImportUntilPercent":
                    if (percent > 0)
                        buffer.UniversalSetPrivateProperty("ExportFromPercent", 100.Percent());
                    break;

                case "ExportFromPercent":
                    if (percent > 0)
                        buffer.UniversalSetPrivateProperty("ImportUntilPercent", 0.Percent());
                    break;
            }

            // The requested value is written after the coupling adjustment. The refresh then
            // updates the sliders, the texts and which sliders show.
            buffer.UniversalSetPrivateProperty(propertyName, percent.Percent());
            CustomUpdateFieldsAndImportExportSliders();
        }

        #endregion

        #region UI Interactions
        // Reusable method for editing individual storage bins for unique situational usage
        private void m_capacityField_TextEdited(string newValue)
        {
            // Runs on every edit. "250" clears the error and enables "Make Default". "-5" or "abc"
            // marks an error and disables it until the text is valid again.
            if (int.TryParse(newValue, out int asInt) && asInt >= 0)
            {
                m_capacityField?.MarkAsError(false);
                m_applyToAll?.Enabled(true);
            }
            else
            {
                m_capacityField?.MarkAsError(true, $"Number must be between 0-{int.MaxValue}".AsLoc());
                m_applyToAll?.Enabled(false);
            }
        }

        private void m_capacityField_EnterKey()
        {
            // With no entity, there is nothing to resize, so the field only shows an error.
            if (this.Entity == null)
            {
                m_capacityField?.MarkAsError(true, $"No valid entity selected.".AsLoc());
                return;
            }

            // TryParse returns false for null text, so a missing field takes the error branch.
            if (int.TryParse(m_capacityField?.GetText(), out int asInt) && asInt >= 0)
            {
                // With "Make Default" on, the new capacity is written to both the public Prototype
                // and the entity's private m_proto, by name.
                if (m_applyToAll?.GetValue() == true)
                {
                    StorageProto proto = Entity.Prototype;
                    proto.UniversalSetPrivateProperty("Capacity", asInt.Quantity());
                    StorageBaseProto hiddenProto = Entity.UniversalGetPrivateProperty<StorageBaseProto>("m_proto");
                    hiddenProto.UniversalSetPrivateProperty("Capacity", asInt.Quantity());
                }

                Option<LogisticsBuffer> propertyValue = this.Entity.UniversalGetPrivateProperty<Option<LogisticsBuffer>>("Buffer");
                if (propertyValue == null || !propertyValue.HasValue)// No Product - Nothing to import/export
                {
                    m_capacityField?.MarkAsError(true, $"No valid product selected.".AsLoc());
                    return;
                }
                LogisticsBuffer buffer = propertyValue.Value;
                // The buffer gets its new capacity first, then the entity's own Capacity property
                // is set by name, so both hold the same value.
                buffer.SetCapacity(asInt.Quantity());

                Entity.UniversalSetPrivateProperty("Capacity", asInt.Quantity());
                m_capacityField?.MarkAsError(false);
            }
            else
            {
                m_capacityField?.MarkAsError(true, $"Number must be 0-{int.MaxValue}".AsLoc());
            }
        }

        /// <summary>
        /// Reusable method for editing individual storage bins for unique situational usage
        /// </summary>
        private void m_importEntryField_TextEdited(string newValue)
        {
            // Live check only. The value is applied when Enter is pressed.
            if (int.TryParse(newValue, out int asInt) && asInt >= 0 && asInt <= 100)
                m_importEntryField?.MarkAsError(false);
            else
                m_importEntryField?.MarkAsError(true, "Valid numbers for this field are 0-100.".AsLoc());
        }

        private void m_importEntryField_EnterKey()
        {
            // Only the parse is checked here. setBufferPercent checks the 0–100 range because the
            // field is passed.
            if (int.TryParse(m_importEntryField?.GetText(), out int asInt))
            {
                setBufferPercent("ImportUntilPercent", asInt, m_importEntryField);
            }
            else
            {
                m_importEntryField?.MarkAsError(true, "Invalid number.".AsLoc());
            }
        }

        /// <summary>
        /// Reusable method for editing individual storage bins for unique situational usage
        /// </summary>
        private void m_exportEntryField_TextEdited(string newValue)
        {
            if (int.TryParse(newValue, out int asInt) && asInt >= 0 && asInt <= 100)
                m_exportEntryField?.MarkAsError(false);
            else
                m_exportEntryField?.MarkAsError(true, "Valid numbers for this field are 0-100.".AsLoc());
        }

        private void m_exportEntryField_EnterKey()
        {
            // Parse is checked here. setBufferPercent checks the range and clears import when
            // export is positive.
            if (int.TryParse(m_exportEntryField?.GetText(), out int asInt))
            {
                setBufferPercent("ExportFromPercent", asInt, m_exportEntryField);
            }
            else
            {
                m_exportEntryField?.MarkAsError(true, "Invalid number.".AsLoc());
            }
        }

        /// <summary>
        /// Reusable method for editing individual storage bins for unique situational usage
        /// </summary>
        private void m_transportEntryField_TextEdited(string newValue)
        {
            // Live check for the output field, using the same 0–100 rule as import and export.
            if (int.TryParse(newValue, out int asInt) && asInt >= 0 && asInt <= 100)
                m_transportEntryField?.MarkAsError(false);
            else
                m_transportEntryField?.MarkAsError(true, "Valid numbers for this field are 0-100.".AsLoc());
        }

        private void m_transportEntryField_EnterKey()
        {
            // TransportFromPercent lives on the entity, not the buffer. The percentage observer
            // runs the refresh after this write.
            if (int.TryParse(m_transportEntryField?.GetText(), out int asInt))
            {
                if (asInt < 0 || asInt > 100)
                {
                    m_transportEntryField?.MarkAsError(true, "Valid numbers are 0-100.".AsLoc());
                    return;
                }
                this.Entity.UniversalSetPrivateProperty("TransportFromPercent", asInt.Percent());
            }
            else
            {
                m_transportEntryField?.MarkAsError(true, "Invalid number.".AsLoc());
            }
        }

        /// <summary>
        /// Acts only when switched on with a valid non-negative capacity in the field. Switching it
        /// off does not restore the old prototype capacity.
        /// </summary>
        private void m_applyCapacityToAllStorage(bool on)
        {
            if (!on)
                return;
            if (!int.TryParse(m_capacityField?.GetText(), out int asInt) || asInt < 0)
                return;

            StorageProto proto = Entity.Prototype;
            proto.UniversalSetPrivateProperty("Capacity", asInt.Quantity());
            StorageBaseProto hiddenProto = Entity.UniversalGetPrivateProperty<StorageBaseProto>("m_proto");
            hiddenProto.UniversalSetPrivateProperty("Capacity", asInt.Quantity());
        }
        #endregion

        #region UI extras
        /// <summary>
        /// Writes the belt output percent straight to the entity, with no range check or coupling.
        /// </summary>
        private void OnTransportSliderValueChanged(int newValue)
        {
            this.Entity.UniversalSetPrivateProperty("TransportFromPercent", newValue.Percent());
        }

        /// <summary>
        /// Slider import values go through the same coupling as typed ones: a positive value forces
        /// export to 100%.
        /// </summary>
        private void OnImportSliderValueChanged(int newValue)
        {
            setBufferPercent("ImportUntilPercent", newValue);
        }

        /// <summary>
        /// A positive export value from the slider forces import to 0% before it is applied.
        /// </summary>
        private void OnExportSliderValueChanged(int newValue)
        {
            setBufferPercent("ExportFromPercent", newValue);
        }
        #endregion

        #endregion

    }
}
