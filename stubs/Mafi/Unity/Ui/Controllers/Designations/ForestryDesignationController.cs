// Stand-in for the game's forestry designation tool (not the game's code): a drag with the left mouse
// button designates the area for forestry (each designation goes to the towers whose area holds it);
// the right button ends the tool.
using System;
using System.Linq;
using Mafi.Core.Buildings.Forestry;
using Mafi.Core.Entities;
using Mafi.Core.Terrain.Designation;
using Mafi.Unity.InputControl;

namespace Mafi.Unity.Ui.Controllers.Designations
{
    public class ForestryDesignationController : IUnityInputController
    {
        private readonly TerrainDesignationsManager m_designationsManager;
        private readonly EntitiesManager m_entitiesManager;
        private readonly ShortcutsManager m_shortcutsManager;
        private readonly UnityInputManager m_inputManager;
        private Action m_onSelfDeactivate;

        public ForestryDesignationController(TerrainDesignationsManager designationsManager, EntitiesManager entitiesManager,
            ShortcutsManager shortcutsManager, UnityInputManager inputManager)
        {
            m_designationsManager = designationsManager;
            m_entitiesManager = entitiesManager;
            m_shortcutsManager = shortcutsManager;
            m_inputManager = inputManager;
        }

        /// <summary>Runs the action once, the next time the tool ends itself.</summary>
        public void OnSelfDeactivateOneTime(Action action) => m_onSelfDeactivate = action;

        public void Activate() { }
        public void Deactivate() { }

        public bool InputUpdate()
        {
            if (m_shortcutsManager.IsSecondaryActionUp)
            {
                m_inputManager.DeactivateController(this);
                Action onSelfDeactivate = m_onSelfDeactivate;
                m_onSelfDeactivate = null;
                onSelfDeactivate?.Invoke();
                return true;
            }
            if (!m_shortcutsManager.IsPrimaryActionUp)
                return false;
            m_designationsManager.GetCanonicalDesignationRange(m_inputManager.DragStartTile, m_inputManager.CursorTile, out Tile2i min, out Tile2i max);
            int count = 0;
            for (int x = min.X; x <= max.X; x += TerrainDesignation.SIZE)
            {
                for (int y = min.Y; y <= max.Y; y += TerrainDesignation.SIZE)
                {
                    count++;
                    var origin = new Tile2i(x, y);
                    foreach (ForestryTower tower in m_entitiesManager.GetAllEntitiesOfType<ForestryTower>().Where(t => t.Area.ContainsTile(origin)))
                        if (!tower.ManagedDesignations.Contains(origin))
                            tower.ManagedDesignations.Add(origin);
                }
            }
            Log.Info($"Designated {count} forestry designations from {min} to {max}");
            return true;
        }
    }
}
