// Stand-in for the game's main program (not the game's code): the mods it loaded and the map editor
// it was last asked to start, with the mods it was given.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Mods;
using Mafi.Core.Terrain.Generation;
using Mafi.Unity.MapEditor;

namespace Mafi.Unity
{
    [GlobalDependency(RegistrationMode.AsEverything)]
    public class Main : IMain
    {
        public ImmutableArray<LoadedModData> LoadedMods { get; }
        public ImmutableArray<LoadedModData> AvailableThirdPartyMods { get; }
        public AssetsDb AssetsDb { get; } = new AssetsDb();
        public Option<MapEditor.MapEditor> CurrentMapEditor { get; private set; }
        public Option<IGameScene> CurrentScene { get; private set; }

        /// <summary>The game's main program, with the mods it loaded (a manifest of each one's name).</summary>
        public Main(AllImplementationsOf<IMod> loadedMods)
        {
            LoadedMods = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(loadedMods.Implementations,
                m => new LoadedModData(new ModManifest(m.Name, m.Name), m.GetType()))).ToImmutableArray();
            AvailableThirdPartyMods = LoadedMods;
        }

        public void StartMapEditor(ImmutableArray<IConfig> configs, ImmutableArray<LoadedModData> mods)
            => openEditor(new MapEditor.MapEditor(this, "new map", new WorldRegionMap(new RelTile2i(1024, 1024)), mods));

        public void LoadMapEditor(string mapPath, ImmutableArray<LoadedModData> mods)
            => openEditor(new MapEditor.MapEditor(this, mapPath, new WorldRegionMap(new RelTile2i(1024, 1024)), mods));

        public void LoadMapEditor(MapEditorConfig config, WorldRegionMap map, WorldRegionMapPreviewData previewData,
            WorldRegionMapAdditionalData additionalData, ImmutableArray<LoadedModData> mods)
            => openEditor(new MapEditor.MapEditor(this, config.MapFileName, map, mods));

        private void openEditor(MapEditor.MapEditor editor)
        {
            CurrentMapEditor.ValueOrNull?.Dispose();
            CurrentMapEditor = editor;
        }
    }
}
