// Stand-in for the game's map preview (not the game's code).
namespace Mafi.Core.Terrain.Generation
{
    public class WorldRegionMapPreviewData
    {
    }
}
