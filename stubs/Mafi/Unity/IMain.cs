// Stand-in for the game's main program interface (not the game's code).
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Mods;

namespace Mafi.Unity
{
    public interface IMain
    {
        ImmutableArray<LoadedModData> LoadedMods { get; }
        ImmutableArray<LoadedModData> AvailableThirdPartyMods { get; }
        void StartMapEditor(ImmutableArray<IConfig> configs, ImmutableArray<LoadedModData> mods);
    }
}
