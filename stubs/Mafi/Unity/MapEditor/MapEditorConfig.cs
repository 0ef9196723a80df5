// Stand-in for the game's map editor settings (not the game's code).
namespace Mafi.Unity.MapEditor
{
    public class MapEditorConfig
    {
        public string MapFileName { get; set; }
        public bool IsLoadedMapUnsaved { get; set; }
    }
}
