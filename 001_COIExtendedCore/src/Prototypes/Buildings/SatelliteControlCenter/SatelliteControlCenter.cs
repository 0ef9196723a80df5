/*
 * Keeps per-type deployment goals for satellites held by a shared SatellitesManager and turns them
 * into deploy calls. Commands set targets and auto-deploy flags, manual deploys go straight to the
 * manager, and SimUpdate tops up auto-deploy types from stored stock. Every deploy path checks
 * IsActive first, so a disabled center leaves the manager untouched. Saving writes the base
 * entity, the manager, the targets and the flags in that order, and loading reads them back in the
 * same order through queued delayed actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COIExtended.Core.Space;
using Mafi;
using Mafi.Collections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Serialization;

namespace COIExtended.Core.Prototypes.Buildings.SatelliteControlCenter;

/// <summary>
/// The building from which the satellites stored in orbit are deployed into the network. For each
/// satellite type it keeps a target count and an auto-deploy flag; while it works, every type on
/// auto-deploy gets the stored satellites it lacks to reach its target, each simulation step.
/// </summary>
[GenerateSerializer]
public sealed class SatelliteControlCenter : LayoutEntity, ISatelliteControlCenterEntity, IEntityWithSimUpdate
{
    /// <summary>
    /// Held in a static field so that one delegate instance serves every save; it forwards to the
    /// instance's SerializeData.
    /// </summary>
    private static readonly Action<object, BlobWriter> s_serializeDataDelayedAction = (obj, writer) => ((SatelliteControlCenter)obj).SerializeData(writer);

    private static readonly Action<object, BlobReader> s_deserializeDataDelayedAction = (obj, reader) => ((SatelliteControlCenter)obj).DeserializeData(reader);

    private readonly SatellitesManager m_satellitesManager;
    /// <summary>
    /// Target count per type; a type that was never set reads as 0 through GetValueOrDefault.
    /// </summary>
    private readonly Dict<SatelliteType, int> m_targetCounts;
    /// <summary>
    /// Types in this set are topped up automatically in SimUpdate; a type that is absent is not.
    /// </summary>
    private readonly Set<SatelliteType> m_autoDeployTypes;

    /// <summary>
    /// An offline (disabled) control center deploys nothing.
    /// </summary>
    public bool IsActive => IsEnabled;

    public SatelliteControlCenter(EntityId id, SatelliteControlCenterProto proto, TileTransform transform, EntityContext context,
        SatellitesManager satellitesManager)
        : base(id, proto, transform, context)
    {
        m_satellitesManager = satellitesManager;
        m_targetCounts = new Dict<SatelliteType, int>();
        m_autoDeployTypes = new Set<SatelliteType>();
    }

    public int GetTargetCount(SatelliteType type) => m_targetCounts.GetValueOrDefault(type);

    /// <summary>
    /// Negative requests are clamped, so SetTargetCount(type, -3) stores 0.
    /// </summary>
    public void SetTargetCount(SatelliteType type, int targetCount) => m_targetCounts[type] = Math.Max(0, targetCount);

    /// <summary>
    /// This is the shortfall against deployed satellites and is never negative. A target of 5 with
    /// 3 deployed gives 2, while 7 deployed gives 0.
    /// </summary>
    public int GetSatellitesNeeded(SatelliteType type) => Math.Max(0, GetTargetCount(type) - m_satellitesManager.GetDeployedCount(type));

    public bool GetAutoDeployEnabled(SatelliteType type) => m_autoDeployTypes.Contains(type);

    public void SetAutoDeployEnabled(SatelliteType type, bool enabled)
    {
        if (enabled)
            m_autoDeployTypes.Add(type);
        else
            m_autoDeployTypes.Remove(type);
    }

    /// <summary>
    /// When the center is inactive this returns false without asking the manager.
    /// </summary>
    public bool TryDeploySatellites(SatelliteType type, int count) => IsActive && m_satellitesManager.TryDeploySatellites(type, count);

    void IEntityWithSimUpdate.SimUpdate()
    {
        if (!IsActive)
            return;
        // Sorting by enum value handles the types in the same order on every update, whatever the
        // set's iteration order.
        foreach (SatelliteType type in m_autoDeployTypes.OrderBy(t => t))
        {
            // Deploys only what is both missing and stored: needing 4 with 1 in storage deploys 1.
            // The manager's result is not checked, so the amount is simply recomputed on the next
            // update.
            int count = Math.Min(GetSatellitesNeeded(type), m_satellitesManager.GetStoredCount(type));
            if (count > 0)
                m_satellitesManager.TryDeploySatellites(type, count);
        }
    }

    public static void Serialize(SatelliteControlCenter value, BlobWriter writer)
    {
        if (writer.TryStartClassSerialization(value))
            writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
    }

    /// <summary>
    /// Targets and auto-deploy flags are written as (type, value) pairs; DeserializeData reads them in
    /// the same order.
    /// </summary>
    protected override void SerializeData(BlobWriter writer)
    {
        base.SerializeData(writer);
        SatellitesManager.Serialize(m_satellitesManager, writer);
        writer.WriteInt(m_targetCounts.Count);
        foreach (var kvp in m_targetCounts)
        {
            writer.WriteInt((int)kvp.Key);
            writer.WriteInt(kvp.Value);
        }
        writer.WriteInt(m_autoDeployTypes.Count);
        foreach (SatelliteType type in m_autoDeployTypes)
            writer.WriteInt((int)type);
    }

    public static SatelliteControlCenter Deserialize(BlobReader reader)
    {
        if (reader.TryStartClassDeserialization(out SatelliteControlCenter result))
            reader.EnqueueDataDeserialization(result, s_deserializeDataDelayedAction);
        return result;
    }

    protected override void DeserializeData(BlobReader reader)
    {
        base.DeserializeData(reader);
        // The fields are readonly, so the reader sets them by name; these names must match the
        // field declarations.
        reader.SetField(this, "m_satellitesManager", SatellitesManager.Deserialize(reader));
        var targetCounts = new Dict<SatelliteType, int>();
        int targetsCount = reader.ReadInt();
        for (int i = 0; i < targetsCount; i++)
            targetCounts[(SatelliteType)reader.ReadInt()] = reader.ReadInt();
        reader.SetField(this, "m_targetCounts", targetCounts);
        var autoDeployTypes = new Set<SatelliteType>();
        int autoDeployCount = reader.ReadInt();
        for (int i = 0; i < autoDeployCount; i++)
            autoDeployTypes.Add((SatelliteType)reader.ReadInt());
        reader.SetField(this, "m_autoDeployTypes", autoDeployTypes);
    }
}
