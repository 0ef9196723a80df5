// Stand-in for the game's entity placement (not the game's code): a request to add a layout entity.
namespace Mafi.Core.Entities.Static.Layout
{
    public class LayoutEntityAddRequest
    {
        public LayoutEntityProto Proto { get; private set; }
        public EntityAddRequestData Data { get; private set; }
        public TileTransform Transform => Data.Transform;

        public static LayoutEntityAddRequest GetPooledInstanceToCreateEntity(LayoutEntityProto proto, EntityAddRequestData data)
            => new LayoutEntityAddRequest { Proto = proto, Data = data };
    }
}
