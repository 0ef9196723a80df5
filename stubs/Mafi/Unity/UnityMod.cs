// Stand-in for the game's Unity part (not the game's code).
using Mafi.Core.Mods;

namespace Mafi.Unity
{
    public class UnityMod : DataOnlyMod
    {
        public override string Name => "Unity";
        public override int Version => 1;
        public override void RegisterPrototypes(ProtoRegistrator registrator) { }
    }
}
