// Stand-in for the game's protos that an entity can be upgraded to (not the game's code).
namespace Mafi.Core.Prototypes
{
    public interface IProtoWithUpgrade : IProto
    {
    }
}
