// Stand-in for the game's map editor (not the game's code): the map it edits and the mods it runs
// with. Its panels reload the editor the way the game's do: without mods.
using System;
using System.Runtime.CompilerServices;
using Mafi.Collections;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Mods;
using Mafi.Core.Terrain.Generation;

namespace Mafi.Unity.MapEditor
{
    public class MapEditor : IDisposable
    {
        public class ToolbarConfig
        {
            public bool HasUnsavedChanges;
        }

        public class MapPublishConfig
        {
            public string MapFileName { get; set; }
        }

        public class MapLoadConfig
        {
            private readonly MapEditor m_editor;
            private readonly Lyst<string> m_mapsToLoad = new Lyst<string>();
            private readonly Lyst<string> m_mapsToLoadPaths = new Lyst<string>();

            public string MapToLoad { get; set; }
            public bool IgnoreUnsavedChanges { get; set; }

            public MapLoadConfig(MapEditor editor) { m_editor = editor; }

            public void AddMap(string name, string path)
            {
                m_mapsToLoad.Add(name);
                m_mapsToLoadPaths.Add(path);
            }

            public void Load() => loadMap();

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void loadMap()
            {
                int index = m_mapsToLoad.IndexOf(MapToLoad);
                if (index >= 0)
                    m_editor.m_main.LoadMapEditor(m_mapsToLoadPaths[index], ImmutableArray<LoadedModData>.Empty);
            }
        }

        public class MapSizeConfig
        {
            private readonly MapEditor m_editor;

            public RelTile2i MapSize { get; set; }
            public RelTile2i TranslateAllMapFeaturesBy { get; set; }

            public MapSizeConfig(MapEditor editor) { m_editor = editor; }

            public void Resize() => resizeMapAndRestart();

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void resizeMapAndRestart()
            {
                m_editor.m_map.SetMapSize(MapSize);
                m_editor.m_main.LoadMapEditor(new MapEditorConfig { MapFileName = m_editor.m_mapPublishConfig.MapFileName, IsLoadedMapUnsaved = true },
                    m_editor.m_map, m_editor.m_previewData, m_editor.m_additionalData, ImmutableArray<LoadedModData>.Empty);
            }
        }

        private readonly Main m_main;
        private readonly WorldRegionMap m_map;
        private readonly ToolbarConfig m_toolbarConfig = new ToolbarConfig();
        private readonly MapPublishConfig m_mapPublishConfig = new MapPublishConfig();
        private readonly WorldRegionMapPreviewData m_previewData = new WorldRegionMapPreviewData();
        private readonly WorldRegionMapAdditionalData m_additionalData = new WorldRegionMapAdditionalData();

        public ImmutableArray<LoadedModData> Mods { get; }
        public WorldRegionMap Map => m_map;
        public MapLoadConfig LoadConfig { get; }
        public MapSizeConfig SizeConfig { get; }
        public bool IsDisposed { get; private set; }

        public MapEditor(Main main, string mapFileName, WorldRegionMap map, ImmutableArray<LoadedModData> mods)
        {
            m_main = main;
            m_map = map;
            m_mapPublishConfig.MapFileName = mapFileName;
            Mods = mods;
            LoadConfig = new MapLoadConfig(this);
            SizeConfig = new MapSizeConfig(this);
        }

        private void applyTranslation(RelTile3f offset) { }

        private void clearAllFeaturesCaches() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() => IsDisposed = true;

        public override string ToString() => $"map editor of {m_mapPublishConfig.MapFileName} ({m_map.Size}), mods [{string.Join(", ", Mods)}]";
    }
}
