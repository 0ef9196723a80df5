// Stand-in for the game's fleet (not the game's code): a ship's bridge, which carries its radar.
using Mafi.Core.Economy;

namespace Mafi.Core.Fleet
{
    /// <summary>
    /// Copies each argument into a readonly field; extraBattleScore goes both to the base part's
    /// BattleScore and to ExtraBattleScore.
    /// </summary>
    public class FleetBridgePartProto : FleetEntityPartProto
    {
        public readonly AssetValue Value;
        public readonly UpgradableIntProto RadarRange;
        public readonly UpgradableIntProto ExtraCrew;
        public readonly int ExtraBattleScore;
        public readonly Gfx Graphics;

        public FleetBridgePartProto(ID id, Str strings, AssetValue value, UpgradableIntProto radarRange, UpgradableIntProto extraCrew,
            int extraBattleScore, Gfx graphics)
            : base(id, strings, extraBattleScore)
        {
            Value = value;
            RadarRange = radarRange;
            ExtraCrew = extraCrew;
            ExtraBattleScore = extraBattleScore;
            Graphics = graphics;
        }

        public class Gfx
        {
            public readonly string PrefabPath;
            public readonly string IconPath;

            public Gfx(string prefabPath, string iconPath)
            {
                PrefabPath = prefabPath;
                IconPath = iconPath;
            }
        }
    }
}
