// Stand-in for the game's mod settings files (not the game's code): a mod's json config, with the
// values it holds.
using Mafi.Collections;
using Mafi.Core.Mods;

namespace Mafi.Core.Modding
{
    public class ModJsonConfig
    {
        public readonly IMod Mod;
        public readonly Dict<string, object> Values = new Dict<string, object>();

        public ModJsonConfig(IMod mod) { Mod = mod; }
    }
}
