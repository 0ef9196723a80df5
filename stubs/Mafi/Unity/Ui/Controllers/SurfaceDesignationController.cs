// Stand-in for the game's surface tool (not the game's code): its area limits.
namespace Mafi.Unity.Ui.Controllers
{
    public class SurfaceDesignationController
    {
        private static RelTile1i MAX_AREA_SIZE_ADD = new RelTile1i(127);
        private static RelTile1i MAX_AREA_SIZE_REMOVE = new RelTile1i(191);
    }
}
