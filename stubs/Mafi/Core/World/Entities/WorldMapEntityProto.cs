// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using Mafi.Core.Entities;
using Mafi.Core.Prototypes;

namespace Mafi.Core.World.Entities
{
    /// <summary>A prototype of what a world map location holds (a mine, a settlement, ...).</summary>
    public class WorldMapEntityProto : EntityProto
    {
        public WorldMapEntityProto(Proto.ID id, Str strings) : base(id, strings) { }
    }
}
