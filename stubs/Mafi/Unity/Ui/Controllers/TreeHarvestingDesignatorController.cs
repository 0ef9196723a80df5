// Stand-in for the game's tree harvesting tool (not the game's code): its area limit and area tool.
using Mafi.Unity.InputControl.AreaTool;

namespace Mafi.Unity.Ui.Controllers
{
    public class TreeHarvestingDesignatorController
    {
        private static RelTile1i MAX_AREA_EDGE_SIZE = new RelTile1i(191);

        private readonly AreaSelectionTool m_areaSelectionTool;

        public TreeHarvestingDesignatorController(AreaSelectionTool areaSelectionTool)
        {
            m_areaSelectionTool = areaSelectionTool;
        }
    }
}
