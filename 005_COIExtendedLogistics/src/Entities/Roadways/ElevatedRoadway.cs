/*
 * Represents a road-carrying layout entity that exposes its lanes to the road graph. Lane
 * geometry, metadata and graph node keys all come from the typed prototype, adjusted by the
 * entity's tile transform. Static Serialize and Deserialize queue the instance's SerializeData or
 * DeserializeData through cached delegates when the writer or reader accepts the object. The
 * bad-connection notificator is created once in the constructor, then saved and restored with the
 * entity.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Notifications;
using Mafi.Core.Roads;
using Mafi.Collections;
using COIExtended.Logistics.Prototypes.Roadways;
using Mafi.Serialization;

namespace COIExtended.Logistics.Entities.Roadways;

internal class ElevatedRoadway : LayoutEntityBase, IRoadGraphEntity
{
    /// <summary>
    /// Not readonly because DeserializeData assigns it directly when loading.
    /// </summary>
    private EntityNotificator m_badConnectionNotif;
    private readonly RoadsManager m_roadsManager;

    public static void Serialize(ElevatedRoadway value, BlobWriter writer)
    {
        if (writer.TryStartClassSerialization(value))
            writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
    }

    /// <summary>
    /// The prototype, the roads manager and the notificator are written after the base entity data,
    /// in the order DeserializeData reads them back.
    /// </summary>
    protected override void SerializeData(BlobWriter writer)
    {
        base.SerializeData(writer);
        writer.WriteGeneric(Prototype);
        writer.WriteGeneric(m_roadsManager);
        writer.WriteGeneric(m_badConnectionNotif);
    }

    public static ElevatedRoadway Deserialize(BlobReader reader)
    {
        if (reader.TryStartClassDeserialization(out ElevatedRoadway obj))
            reader.EnqueueDataDeserialization(obj, s_deserializeDataDelayedAction);
        return obj;
    }

    protected override void DeserializeData(BlobReader reader)
    {
        base.DeserializeData(reader);
        Prototype = reader.ReadGenericAs<ElevatedRoadwayProto>();
        // m_roadsManager is readonly, so it cannot be assigned here like a normal field and is set
        // through the reader by field name; renaming the field would break this string.
        reader.SetField(this, "m_roadsManager", reader.ReadGenericAs<RoadsManager>());
        m_badConnectionNotif = reader.ReadGenericAs<EntityNotificator>();
    }

    private static readonly System.Action<object, BlobWriter> s_serializeDataDelayedAction = (obj, writer) => ((ElevatedRoadway)obj).SerializeData(writer);
    private static readonly System.Action<object, BlobReader> s_deserializeDataDelayedAction = (obj, reader) => ((ElevatedRoadway)obj).DeserializeData(reader);

    public new ElevatedRoadwayProto Prototype { get; private set; }
    
    IRoadGraphEntityProto IRoadGraphEntity.RoadProto => Prototype;
    
    /// <summary>
    /// Valid lane indexes for the lane methods below run from 0 to RoadLanesCount - 1; for example,
    /// three lanes data entries give indexes 0, 1 and 2.
    /// </summary>
    public int RoadLanesCount => Prototype.LanesData.Length;

    public override bool CanBePaused => false;

    public ElevatedRoadway(
        EntityId id,
        ElevatedRoadwayProto proto,
        TileTransform transform,
        EntityContext context,
        RoadsManager roadsManager)
        : base(id, proto, transform, context)
    {
        Prototype = proto;
        m_roadsManager = roadsManager;
        m_badConnectionNotif = context.NotificationsManager.CreateNotificatorFor(IdsCore.Notifications.RoadHasInvalidConnection);
    }

    public RoadLaneMetadata GetRawRoadLaneMetadata(int laneIndex) => 
        Prototype.LanesData[laneIndex];

    public RoadLaneTrajectory GetTransformedRoadLane(int laneIndex) => 
        Prototype.GetTransformedLane(base.Transform, laneIndex);

    /// <summary>
    /// Both keys are computed from the prototype with the current transform, so they follow where
    /// the entity is placed rather than the raw prototype layout.
    /// </summary>
    public void GetLaneNodes(int laneIndex, out RoadGraphNodeKey startNodeKey, out RoadGraphNodeKey endNodeKey)
    {
        startNodeKey = Prototype.GetTransformedStartGraphNode(laneIndex, base.Transform);
        endNodeKey = Prototype.GetTransformedEndGraphNode(laneIndex, base.Transform);
    }

    public void NotifyBadConnection(bool notify) => m_badConnectionNotif.NotifyIff(notify, this);
}
