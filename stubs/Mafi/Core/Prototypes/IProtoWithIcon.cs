// Stand-in for the game's protos that have an icon (not the game's code).
namespace Mafi.Core.Prototypes
{
    public interface IProtoWithIcon : IProto
    {
        string IconPath { get; }
    }
}
