/*
 * Adds a mode picker to the satellite receiver's panel and turns the player's pick into a command.
 * The constructor does all the wiring: it maps the receiver entity type to this inspector, refills
 * the dropdown whenever the inspected prototype changes, and keeps the shown value in step with
 * the entity's current mode.
 */
using System;
using HarmonyLib;
using Mafi;
using Mafi.Collections;
using Mafi.Localization;
using Mafi.Unity.Ui;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver
{
    /// <summary>
    /// The receiver's panel, where the player picks its mode among its prototype's modes; the pick
    /// is sent as a SatelliteReceiverSetModeCmd. It registers itself with the InspectorsManager as
    /// the control center's inspector does.
    /// </summary>
    [GlobalDependency(RegistrationMode.AsSelf)]
    public class SatelliteReceiverInspector : BaseInspector<SatelliteReceiver>
    {
        public SatelliteReceiverInspector(UiContext context, InspectorsManager inspectorsManager) : base(context)
        {
            // Reads InspectorsManager's private m_inspectorsImplTypes by reflection and adds the
            // entry by hand, so the lookup depends on that field keeping this name.
            var inspectorsImplTypes = (Dict<Type, Type>)AccessTools.Field(typeof(InspectorsManager), "m_inspectorsImplTypes").GetValue(inspectorsManager);
            inspectorsImplTypes[typeof(SatelliteReceiver)] = typeof(SatelliteReceiverInspector);

            var modeDropdown = new Dropdown<ReceiverMode>((mode, index, isInDropdown) => new Label(mode.Name.AsLoc()))
                .OnValueChanged((mode, index) =>
                {
                    // Sends nothing when the pick already equals the current mode. The index sent
                    // is the dropdown index, which matches AvailableModes because the options are
                    // set from that array.
                    if (Entity != null && mode != Entity.CurrentMode)
                        Context.InputScheduler.ScheduleInputCmd(new SatelliteReceiverSetModeCmd(Entity.Id, index));
                });
            AddPanelWithHeader(modeDropdown).Title(Tr.ReceiverModeTitle, Tr.ReceiverModeTooltip);

            this.Observe(() => Entity?.Prototype)
                .Do(proto =>
                {
                    if (proto != null)
                        modeDropdown.SetOptions(proto.AvailableModes);
                });
            // Keeps the dropdown on the entity's actual mode, including after a command changes
            // it.
            this.Observe(() => Entity?.CurrentMode)
                .Do(mode => modeDropdown.SetValue(mode, false));
        }
    }
}
