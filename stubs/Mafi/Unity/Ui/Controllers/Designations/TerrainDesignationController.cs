// Stand-in for the game's mining tool (not the game's code): a drag with the left mouse button
// designates the area, its edges cut to MAX_AREA_SIZE_ADD.
using System;
using Mafi.Core.Terrain.Designation;
using Mafi.Unity.InputControl;

namespace Mafi.Unity.Ui.Controllers.Designations
{
    public class TerrainDesignationController : IUnityInputController
    {
        private static RelTile1i MAX_AREA_SIZE_ADD = new RelTile1i(127);
        private static RelTile1i MAX_AREA_SIZE_REMOVE = new RelTile1i(191);

        private readonly TerrainDesignationsManager m_designationsManager;
        private readonly ShortcutsManager m_shortcutsManager;
        private readonly UnityInputManager m_inputManager;

        public TerrainDesignationController(TerrainDesignationsManager designationsManager, ShortcutsManager shortcutsManager, UnityInputManager inputManager)
        {
            m_designationsManager = designationsManager;
            m_shortcutsManager = shortcutsManager;
            m_inputManager = inputManager;
        }

        public void Activate() { }
        public void Deactivate() { }

        public bool InputUpdate()
        {
            if (!m_shortcutsManager.IsPrimaryActionUp)
                return false;
            Tile2i from = m_inputManager.DragStartTile;
            Tile2i to = m_inputManager.CursorTile;
            long edge = MAX_AREA_SIZE_ADD.Value;
            // The drag is cut to the tool's limit, measured from where it started.
            to = new Tile2i((int)Math.Clamp(to.X, from.X - edge, from.X + edge), (int)Math.Clamp(to.Y, from.Y - edge, from.Y + edge));
            m_designationsManager.Designate(from, to);
            return true;
        }
    }
}
