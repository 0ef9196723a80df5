/*
 * Extends the road entrance entity with a typed RoadwayEntranceProto that is set in the
 * constructor and persisted after the base entity data. Static Serialize and Deserialize hand the
 * instance to the writer or reader, which runs SerializeData or DeserializeData through cached
 * delegates.
 */
using Mafi;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Roads;
using Mafi.Serialization;
using COIExtended.Logistics.Prototypes.Roadways;

namespace COIExtended.Logistics.Entities.Roadways;

public class RoadwayEntrance : RoadEntranceEntity
{
    public new RoadwayEntranceProto Prototype { get; private set; }

    public static void Serialize(RoadwayEntrance value, BlobWriter writer)
    {
        if (writer.TryStartClassSerialization<RoadwayEntrance>(value))
            writer.EnqueueDataSerialization(value, s_serializeDataDelayedAction);
    }

    protected override void SerializeData(BlobWriter writer)
    {
        base.SerializeData(writer);
        // The prototype is written after the base data, and DeserializeData reads it back at the
        // same position; changing either order would misread the stream.
        writer.WriteGeneric(Prototype);
    }

    public static RoadwayEntrance Deserialize(BlobReader reader)
    {
        RoadwayEntrance obj;
        if (reader.TryStartClassDeserialization<RoadwayEntrance>(out obj))
            reader.EnqueueDataDeserialization(obj, s_deserializeDataDelayedAction);
        return obj;
    }

    protected override void DeserializeData(BlobReader reader)
    {
        base.DeserializeData(reader);
        Prototype = reader.ReadGenericAs<RoadwayEntranceProto>();
    }

    public RoadwayEntrance(
        EntityId id,
        RoadwayEntranceProto proto,
        TileTransform transform,
        EntityContext context,
        RoadsManager roadsManager)
        : base(id, proto, transform, context, roadsManager)
    {
        Prototype = proto;
    }

    /// <summary>
    /// Static readonly, so one delegate per direction is shared by every instance.
    /// </summary>
    private static readonly System.Action<object, BlobWriter> s_serializeDataDelayedAction = (obj, writer) => 
    {
        ((RoadwayEntrance)obj).SerializeData(writer);
    };

    private static readonly System.Action<object, BlobReader> s_deserializeDataDelayedAction = (obj, reader) => 
    {
        ((RoadwayEntrance)obj).DeserializeData(reader);
    };
}
