// Stand-in for the game's record of a loaded mod (not the game's code).
using System;

namespace Mafi.Core.Mods
{
    public class LoadedModData
    {
        public ModManifest Manifest { get; }
        public Option<Type> ModType { get; }

        public LoadedModData(ModManifest manifest, Type modType)
        {
            Manifest = manifest;
            ModType = modType;
        }

        public override string ToString() => Manifest.Id;
    }
}
