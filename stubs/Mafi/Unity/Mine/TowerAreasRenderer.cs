// Stand-in for the game's renderer of tower areas (not the game's code): keeps what it is asked to
// draw (the highlighted tower, the area under edit, whether areas and designators are drawn).
using Mafi.Core.Buildings.Towers;
using Mafi.Unity.Utils;

namespace Mafi.Unity.Mine
{
    public class TowerAreasRenderer
    {
        public Option<IAreaManagingTower> HighlightedTower { get; private set; }
        public Option<IAreaManagingTower> TowerUnderEdit { get; private set; }

        private readonly Activator m_activator = new Activator();

        /// <summary>Draws the tower areas together with the terrain designators and the grid while active.</summary>
        public IActivator CreateCombinedActivatorWithTerrainDesignatorsAndGrid() => m_activator;

        public void HighlightTowerArea(Option<IAreaManagingTower> tower) => HighlightedTower = tower;

        public void MarkAreaUnderEdit(Option<IAreaManagingTower> tower) => TowerUnderEdit = tower;

        private sealed class Activator : IActivator
        {
            public bool IsActive { get; private set; }
            public void ActivateIfNotActive() => IsActive = true;
            public void DeactivateIfActive() => IsActive = false;
        }
    }
}
