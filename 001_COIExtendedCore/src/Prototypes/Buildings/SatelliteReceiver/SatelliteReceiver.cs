/*
 * A building entity that, depending on its selected ReceiverMode, either feeds electricity or
 * computing into its networks or consumes one of them, with the Supercomputer type meaning
 * computing and every other type meaning electricity. Other code sets the received amounts and
 * alignment through the public setters, and SimUpdate recomputes CurrentState from those values. A
 * mode switch unregisters the receiver from the SatellitesManager, swaps the mode, resets the
 * received amounts and alignment, and registers it again. Saves store the mode as an index into
 * the prototype's AvailableModes, and the computing fields are read only from save version 118 on.
 */
using System;
using COIExtended.Core.Space;
using COIExtended.Core.UserSettings;
using Mafi;
using Mafi.Core;
using Mafi.Core.Buildings.Settlements;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Priorities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory;
using Mafi.Core.Factory.ComputingPower;
using Mafi.Core.Factory.ElectricPower;
using Mafi.Core.Maintenance;
using Mafi.Core.Population;
using Mafi.Serialization;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteReceiver;

/// <summary>
/// Multi-mode Satellite Receiver that can switch between receiving electricity or computing.
/// </summary>
[GenerateSerializer(false, null, 0)]
public sealed class SatelliteReceiver : LayoutEntity, ISatelliteReceiverEntity, IEntity, IObjectWithTitle, IIsSafeAsHashKey, IElectricityConsumingEntity, IEntityWithGeneralPriority, IElectricityGeneratingEntity, IElectricityGenerator, IComputingConsumingEntity, IComputingGenerator, IStaticEntity, IEntityWithPosition, IAreaSelectableEntity, IRenderedEntity, IMaintainedEntity, IEntityWithWorkers, IEntityWithSimUpdate
{
    /// <summary>
    /// Produced by updateState, which tests the conditions in a fixed order, so only the first
    /// failing condition is reported.
    /// </summary>
    public enum State
    {
        Paused,
        Broken,
        Working,
        MissingWorkers,
        NotEnoughPower,
        NotAligned
    }

    /// <summary>
    /// These delegates are created once and shared by all instances, so Serialize and Deserialize
    /// can queue the data step without building a new lambda each time.
    /// </summary>
    private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction = (obj, writer) => ((SatelliteReceiver)obj).SerializeData(writer);

    private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction = (obj, reader) => ((SatelliteReceiver)obj).DeserializeData(reader);

    private readonly SatellitesManager m_satellitesManager;
    private readonly IComputingManager m_computingManager;
    private readonly IElectricityConsumer m_electricityConsumer;
    private readonly IComputingConsumer m_computingConsumer;
    private readonly IElectricityGeneratorRegistrator m_electricityGenerator;
    /// <summary>
    /// Kept in step with base.Prototype by the Prototype setter; DeserializeData writes this field
    /// directly.
    /// </summary>
    private SatelliteReceiverProto m_proto;
    /// <summary>
    /// Always one of Prototype.AvailableModes or the DefaultMode, because saves restore it by index
    /// and fall back to the default.
    /// </summary>
    private ReceiverMode m_currentMode;
    private Electricity m_currentReceivingElectricity;
    private Computing m_currentReceivingComputing;
    private bool m_isNetworkAligned;

    /// <summary>
    /// Event fired when the receiver mode changes.
    /// </summary>
    public event Action<ReceiverMode> OnModeChanged;

    /// <summary>
    /// Gets the current operational state of this receiver.
    /// </summary>
    public State CurrentState { get; private set; }

    /// <summary>
    /// Gets the currently active receiver mode.
    /// </summary>
    public ReceiverMode CurrentMode
    {
        get { return m_currentMode; }
        private set
        {
            // Notifications run only on a real change, so assigning the same mode again does not
            // make the consumers re-read their requirements.
            if (m_currentMode != value)
            {
                ReceiverMode oldMode = m_currentMode;
                m_currentMode = value;
                onModeChanged(oldMode, value);
            }
        }
    }

    /// <summary>
    /// Gets whether the mode can be switched (entity is enabled and not under construction).
    /// </summary>
    public bool CanSwitchMode => base.IsEnabled && base.ConstructionState == ConstructionState.Constructed;

    /// <summary>
    /// Gets the current receiver type (Electricity or Computing).
    /// </summary>
    public SatelliteType ReceiverType => CurrentMode.Type;

    /// <summary>
    /// Gets the maximum electricity this receiver can receive based on current mode.
    /// </summary>
    public Electricity MaxReceiveCapacity => 
        CurrentMode.Type == SatelliteType.Supercomputer ? Electricity.Zero : CurrentMode.MaxReceiveCapacity;

    /// <summary>
    /// Gets the maximum computing this receiver can receive based on current mode.
    /// </summary>
    public Computing MaxReceiveCapacityComputing => 
        CurrentMode.Type == SatelliteType.Supercomputer ? CurrentMode.MaxReceiveCapacityComputing : Computing.Zero;

    /// <summary>
    /// Gets or sets the current electricity being received.
    /// </summary>
    public Electricity CurrentReceiving
    {
        get { return m_currentReceivingElectricity; }
        set
        {
            // Equal values are ignored, so onReceivingPowerChanged logs only actual changes.
            if (m_currentReceivingElectricity != value)
            {
                m_currentReceivingElectricity = value;
                onReceivingPowerChanged();
            }
        }
    }

    /// <summary>
    /// Gets or sets the current computing being received.
    /// </summary>
    public Computing CurrentReceivingComputing
    {
        get { return m_currentReceivingComputing; }
        set
        {
            if (m_currentReceivingComputing != value)
            {
                m_currentReceivingComputing = value;
                onReceivingComputingChanged();
            }
        }
    }

    /// <summary>
    /// Gets or sets whether the receiver is properly aligned with the satellite network.
    /// </summary>
    public bool IsNetworkAligned
    {
        get { return m_isNetworkAligned; }
        set
        {
            if (m_isNetworkAligned != value)
            {
                // Losing alignment also zeroes both received amounts inside onAlignmentChanged;
                // those are direct field writes, so their change hooks do not run.
                m_isNetworkAligned = value;
                onAlignmentChanged();
            }
        }
    }

    /// <summary>
    /// Gets the network priority level from the entity's GeneralPriority property.
    /// </summary>
    public int NetworkPriority => base.GeneralPriority;

    MaintenanceCosts IMaintainedEntity.MaintenanceCosts => Prototype.Costs.Maintenance;

    /// <summary>
    /// The &amp;&amp; binds tighter than ||, so this reads as "not aligned, or both amounts are
    /// zero"; an aligned receiver getting 0 electricity and 0 computing counts as idle.
    /// </summary>
    bool IMaintainedEntity.IsIdleForMaintenance => !IsNetworkAligned || CurrentReceiving.IsZero && CurrentReceivingComputing.IsZero;

    public IEntityMaintenanceProvider Maintenance { get; private set; }

    int IEntityWithWorkers.WorkersNeeded => Prototype.Costs.Workers;

    /// <summary>
    /// A runtime cache that is not saved, so it is rebuilt after load.
    /// </summary>
    [DoNotSave(0, null)]
    bool IEntityWithWorkers.HasWorkersCached { get; set; }

    // IElectricityConsumingEntity
    Electricity IElectricityConsumingEntity.PowerRequired =>
        CurrentMode.IsConsumer && CurrentMode.Type != SatelliteType.Supercomputer 
            ? CurrentMode.PowerConsumption : Electricity.Zero;

    /// <summary>
    /// Exposed only in consumer modes of an electricity type; Supercomputer modes use
    /// ComputingConsumer instead, and non-consumer modes expose neither.
    /// </summary>
    public Option<IElectricityConsumerReadonly> ElectricityConsumer =>
        CurrentMode.IsConsumer && CurrentMode.Type != SatelliteType.Supercomputer
            ? Option.Some<IElectricityConsumerReadonly>(m_electricityConsumer) : Option.None;

    // IComputingConsumingEntity
    Computing IComputingConsumingEntity.ComputingRequired =>
        CurrentMode.IsConsumer && CurrentMode.Type == SatelliteType.Supercomputer 
            ? CurrentMode.ComputingConsumption : Computing.Zero;

    public Option<IComputingConsumerReadonly> ComputingConsumer =>
        CurrentMode.IsConsumer && CurrentMode.Type == SatelliteType.Supercomputer
            ? Option.Some<IComputingConsumerReadonly>(m_computingConsumer) : Option.None;

    // IElectricityGeneratingEntity
    public IElectricityGeneratorRegistrator ElectricityGenerator => m_electricityGenerator;

    /// <summary>
    /// Advertised capacity is the mode's MaxReceiveCapacity, while actual output comes from
    /// GetCurrentMaxGeneration.
    /// </summary>
    public Electricity MaxGenerationCapacity =>
        CurrentMode.IsGenerator && CurrentMode.Type != SatelliteType.Supercomputer 
            ? CurrentMode.MaxReceiveCapacity : Electricity.Zero;

    public Electricity GetCurrentMaxGeneration(out bool canGenerate)
    {
        // All four conditions must hold, and the offered amount is what is currently received, not
        // the capacity; for example, an aligned generator receiving 200 offers 200 even if its
        // capacity is 500.
        if (CurrentMode.IsGenerator && CurrentMode.Type != SatelliteType.Supercomputer && IsNetworkAligned && Maintenance.CanWork())
        {
            canGenerate = true;
            return CurrentReceiving;
        }
        canGenerate = false;
        return Electricity.Zero;
    }

    public Electricity GenerateAsMuchAs(Electricity freeCapacity, Electricity currentMaxGeneration)
    {
        // Output is the smaller of the two values, so a maximum of 300 with 120 of free capacity
        // yields 120.
        return currentMaxGeneration.Min(freeCapacity);
    }

    // IComputingGenerator
    /// <summary>
    /// Gets the maximum computing this satellite generator can output.
    /// </summary>
    public Computing MaxComputingGenerationCapacity =>
        CurrentMode.IsGenerator && CurrentMode.Type == SatelliteType.Supercomputer
            ? CurrentMode.MaxReceiveCapacityComputing : Computing.Zero;

    /// <summary>
    /// Generates computing for this satellite receiver.
    /// </summary>
    public Computing GenerateComputing()
    {
        // This uses the state stored by the last SimUpdate, so computing output follows that
        // update rather than the live conditions.
        if (CurrentState == State.Working && CurrentMode.Type == SatelliteType.Supercomputer)
        {
            return CurrentReceivingComputing;
        }
        return Computing.Zero;
    }

    /// <summary>
    /// Gets the prototype for this receiver entity.
    /// </summary>
    public SatelliteReceiverProto Prototype
    {
        get { return m_proto; }
        private set
        {
            // The base class sees the same prototype as the typed field.
            m_proto = value;
            base.Prototype = value;
        }
    }

    public override bool CanBePaused => true;

    protected override bool IsEnabledNow
    {
        get
        {
            if (base.IsEnabledNow)
            {
                // The entity counts as enabled only while maintenance lets it work, so running out
                // of maintenance disables it.
                return Maintenance.CanWork();
            }
            return false;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SatelliteReceiver"/> class.
    /// </summary>
    public SatelliteReceiver(EntityId id, SatelliteReceiverProto proto, TileTransform transform, EntityContext context, 
        IEntityMaintenanceProvidersFactory maintenanceProvidersFactory, IElectricityGeneratorRegistratorFactory generatorRegistratorFactory,
        IComputingManager computingManager, SatellitesManager satellitesManager) 
        : base(id, proto, transform, context)
    {
        m_proto = proto;
        m_satellitesManager = satellitesManager;
        m_computingManager = computingManager;
        // The field is assigned directly, so onModeChanged does not run before the consumers below
        // exist.
        m_currentMode = proto.DefaultMode;
        m_currentReceivingElectricity = Electricity.Zero;
        m_currentReceivingComputing = Computing.Zero;
        m_isNetworkAligned = false;
        Maintenance = maintenanceProvidersFactory.CreateFor(this);
        m_electricityConsumer = context.ElectricityConsumerFactory.CreateConsumer(this);
        m_computingConsumer = context.ComputingConsumerFactory.CreateConsumer(this);
        // The generator is registered in every mode; in non-generator modes MaxGenerationCapacity
        // is zero.
        m_electricityGenerator = generatorRegistratorFactory.CreateAndRegisterFor(this);
        m_electricityGenerator.IsSurplusGenerator = true;
    }

    [InitAfterLoad(InitPriority.Normal)]
    private void initSelf()
    {
        // Registration happens only for enabled receivers, which matches the IsEnabled check in
        // OnDestroy before unregistering.
        if (base.IsEnabled)
        {
            m_satellitesManager.RegisterReceiver(this);
            Log.Info($"SatelliteReceiver {base.Id}: Registered with satellite network for {ReceiverType}");
        }
    }

    /// <summary>
    /// Attempts to switch the receiver mode.
    /// </summary>
    /// <param name="newMode">The new mode to switch to.</param>
    /// <returns>True if mode switch succeeded.</returns>
    public bool TrySwitchMode(ReceiverMode newMode)
    {
        // The checks run in order: switching allowed, mode offered by the prototype, then mode
        // already active, which returns true without re-registering.
        if (!CanSwitchMode)
        {
            Log.Warning($"SatelliteReceiver {base.Id}: Cannot switch mode while disabled or constructing");
            return false;
        }
        if (!Prototype.AvailableModes.Contains(newMode))
        {
            Log.Warning($"SatelliteReceiver {base.Id}: Mode {newMode.Name} not available");
            return false;
        }
        if (CurrentMode == newMode)
        {
            Log.Info($"SatelliteReceiver {base.Id}: Already in mode {newMode.Name}");
            return true;
        }
        // The receiver is unregistered before the mode changes and registered again afterwards, so
        // the manager sees it under its new type. The resets are direct field writes, so they
        // trigger no change logs, and the receiver stays unaligned until alignment is set again.
        m_satellitesManager.UnregisterReceiver(this);
        CurrentMode = newMode;
        m_currentReceivingElectricity = Electricity.Zero;
        m_currentReceivingComputing = Computing.Zero;
        m_isNetworkAligned = false;
        m_satellitesManager.RegisterReceiver(this);
        Log.Info($"SatelliteReceiver {base.Id}: Switched to mode {newMode.Name} ({newMode.Type})");
        return true;
    }

    /// <summary>
    /// Attempts to switch to a different receiver type (Electricity or Computing).
    /// </summary>
    public bool TrySwitchModeByType(SatelliteType type)
    {
        // The first available mode of the requested type in AvailableModes order is used, and the
        // result of TrySwitchMode is returned as is.
        foreach (ReceiverMode availableMode in Prototype.AvailableModes)
        {
            if (availableMode.Type == type)
            {
                return TrySwitchMode(availableMode);
            }
        }
        Log.Warning($"SatelliteReceiver {base.Id}: No mode found for type {type}");
        return false;
    }

    void IEntityWithSimUpdate.SimUpdate()
    {
        CurrentState = updateState();
    }

    private State updateState()
    {
        if (!base.IsEnabled)
        {
            return (Maintenance.Status.IsBroken ? State.Broken : State.Paused);
        }
        if (((IEntityWithWorkers)this).IsMissingWorkers())
        {
            return State.MissingWorkers;
        }
        // Consumption is attempted on every update in consumer modes, before the alignment check,
        // so an unaligned consumer still draws power or computing and reports NotAligned only when
        // that succeeds.
        if (CurrentMode.IsConsumer)
        {
            if (CurrentMode.Type == SatelliteType.Supercomputer)
            {
                if (!m_computingConsumer.TryConsume())
                {
                    return State.NotEnoughPower;
                }
            }
            else if (!m_electricityConsumer.TryConsume())
            {
                return State.NotEnoughPower;
            }
        }
        if (!IsNetworkAligned)
        {
            return State.NotAligned;
        }
        return State.Working;
    }

    protected override void OnDestroy()
    {
        if (base.IsEnabled)
        {
            m_satellitesManager.UnregisterReceiver(this);
        }
        base.OnDestroy();
    }

    private void onModeChanged(ReceiverMode oldMode, ReceiverMode newMode)
    {
        // The null check on oldMode lets this be called with no previous mode.
        Log.Info($"SatelliteReceiver {base.Id}: Mode changed from {oldMode?.Name ?? "null"} to {newMode.Name}");
        // The consumers re-read PowerRequired and ComputingRequired, which depend on the new mode.
        m_electricityConsumer?.OnPowerRequiredChanged();
        m_computingConsumer?.OnComputingRequiredChanged();
        // Subscribers receive only the new mode.
        OnModeChanged?.Invoke(newMode);
    }

    private void onReceivingPowerChanged()
    {
        if (CurrentMode.IsGenerator && CurrentMode.Type != SatelliteType.Supercomputer && m_electricityGenerator != null)
        {
            Log.Info($"SatelliteReceiver {base.Id}: Receiving power changed to {m_currentReceivingElectricity}");
        }
    }

    private void onReceivingComputingChanged()
    {
        if (CurrentMode.IsGenerator && CurrentMode.Type == SatelliteType.Supercomputer)
        {
            Log.Info($"SatelliteReceiver {base.Id}: Receiving computing changed to {m_currentReceivingComputing}");
        }
    }

    private void onAlignmentChanged()
    {
        Log.Info($"SatelliteReceiver {base.Id}: Network alignment changed to {m_isNetworkAligned}");
        // The field writes bypass the CurrentReceiving setters, so no receiving-change logs are
        // written.
        if (!m_isNetworkAligned)
        {
            m_currentReceivingElectricity = Electricity.Zero;
            m_currentReceivingComputing = Computing.Zero;
        }
    }

    public static void Serialize(SatelliteReceiver value, BlobWriter writer)
    {
        // Data is queued only when TryStartClassSerialization returns true; the delayed action
        // then calls SerializeData.
        if (writer.TryStartClassSerialization(value))
        {
            writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
        }
    }

    /// <summary>
    /// The write order here must match the read order in DeserializeData exactly.
    /// </summary>
    protected override void SerializeData(BlobWriter writer)
    {
        base.SerializeData(writer);
        writer.WriteInt((int)CurrentState);
        writer.WriteGeneric(m_proto);
        // This stays -1 if the current mode is not in AvailableModes, and loading then falls back
        // to DefaultMode.
        int modeIndex = -1;
        for (int i = 0; i < Prototype.AvailableModes.Length; i++)
        {
            if (Prototype.AvailableModes[i] == m_currentMode)
            {
                modeIndex = i;
                break;
            }
        }
        writer.WriteInt(modeIndex);
        Electricity.Serialize(m_currentReceivingElectricity, writer);
        Computing.Serialize(m_currentReceivingComputing, writer);
        writer.WriteBool(m_isNetworkAligned);
        writer.WriteGeneric(Maintenance);
        SatellitesManager.Serialize(m_satellitesManager, writer);
        writer.WriteGeneric(m_electricityConsumer);
        writer.WriteGeneric(m_computingConsumer);
        writer.WriteGeneric(m_computingManager);
        writer.WriteGeneric(m_electricityGenerator);
    }

    public static SatelliteReceiver Deserialize(BlobReader reader)
    {
        SatelliteReceiver result;
        if (reader.TryStartClassDeserialization<SatelliteReceiver>(out result))
        {
            reader.EnqueueDataDeserialization(result, s_deserializeDataDelayedAction);
        }
        return result;
    }

    protected override void DeserializeData(BlobReader reader)
    {
        // The save version is read first because the computing fields exist only in saves from
        // version 118 on.
        int loadedSaveVersion = ModSettingsDb.Instance.LoadedSaveVersion;
        base.DeserializeData(reader);
        CurrentState = (State)reader.ReadInt();
        // The mode index below is resolved against this prototype, so the prototype must be read
        // before it.
        m_proto = reader.ReadGenericAs<SatelliteReceiverProto>();
        int modeIndex = reader.ReadInt();
        // An index of -1 or past the end, for example 3 when only 2 modes exist, selects
        // DefaultMode and logs a warning.
        if (modeIndex >= 0 && modeIndex < Prototype.AvailableModes.Length)
        {
            // Setting the field rather than the property keeps onModeChanged from running while
            // loading.
            reader.SetField(this, "m_currentMode", Prototype.AvailableModes[modeIndex]);
        }
        else
        {
            reader.SetField(this, "m_currentMode", Prototype.DefaultMode);
            Log.Warning($"{"SatelliteReceiver"}: Invalid mode index {modeIndex}, using default mode");
        }
        m_currentReceivingElectricity = Electricity.Deserialize(reader);
        // Older saves have no computing value, so the received computing starts at zero.
        m_currentReceivingComputing = loadedSaveVersion >= 118 ? Computing.Deserialize(reader) : Computing.Zero;
        m_isNetworkAligned = reader.ReadBool();
        Maintenance = reader.ReadGenericAs<IEntityMaintenanceProvider>();
        reader.SetField(this, "m_satellitesManager", SatellitesManager.Deserialize(reader));
        reader.SetField(this, "m_electricityConsumer", reader.ReadGenericAs<IElectricityConsumer>());
        if (loadedSaveVersion >= 118)
        {
            reader.SetField(this, "m_computingConsumer", reader.ReadGenericAs<IComputingConsumer>());
            reader.SetField(this, "m_computingManager", reader.ReadGenericAs<IComputingManager>());
        }
        reader.SetField(this, "m_electricityGenerator", reader.ReadGenericAs<IElectricityGeneratorRegistrator>());
        // initSelf is deferred until loading is complete, so registration with the satellites
        // manager sees fully restored objects.
        reader.RegisterInitAfterLoad(this, "initSelf", InitPriority.Normal);
    }
}
