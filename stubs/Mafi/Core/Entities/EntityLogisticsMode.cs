// Stand-in for the game's logistics modes (not the game's code): whether trucks serve an entity's buffers.
namespace Mafi.Core.Entities
{
    public enum EntityLogisticsMode
    {
        NormalAll,
        Off,
    }
}
