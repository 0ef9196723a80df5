// Stand-in for the game's prototypes (not the game's code): extra data attached to a proto.
namespace Mafi.Core.Prototypes
{
    public interface IProtoParam
    {
    }
}
