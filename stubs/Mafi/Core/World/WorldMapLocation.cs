// Stand-in for the game's world map (not the game's code): a location and what it holds.
using Mafi.Core.Fleet;
using Mafi.Core.World.Entities;

namespace Mafi.Core.World
{
    public class WorldMapLocation
    {
        public WorldMapLocId Id { get; internal set; }
        public string Name { get; }
        public Vector2i Position { get; }
        public WorldMapLocationState State { get; private set; }
        public Option<WorldMapEntityProto> EntityProto { get; private set; }
        public Option<IWorldMapEntity> Entity { get; private set; }
        public Option<WorldMapLoot> Loot { get; set; }
        public Option<BattleFleet> Enemy { get; private set; }
        public Option<WorldMapLocationGfxProto> Graphics { get; private set; }

        public WorldMapLocation(string name, Vector2i position)
        {
            Name = name;
            Position = position;
        }

        private void SetGraphics(WorldMapLocationGfxProto graphics) => Graphics = graphics;

        private void SetEntityProto(WorldMapEntityProto proto) => EntityProto = proto;

        public override string ToString() => $"{Name} {Position}";
    }
}
