// Stand-in for the game's research window (not the game's code): the tree, one entry a node at its
// grid position, in a pannable view whose zoom range it shows.
using System.Linq;
using Mafi.Core.Input;
using Mafi.Core.Research;
using Mafi.Localization;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Research
{
    public class ResearchWindow : Window
    {
        private readonly PanAndZoom m_treeView = new PanAndZoom();
        private readonly ResearchManager m_researchManager;

        public ResearchWindow(ResearchManager researchManager, IInputScheduler inputScheduler, NewInstanceOf<ResearchDetailUi> detailUi,
            ShortcutsManager shortcutsManager)
            : base(new LocStrFormatted("Research"))
        {
            m_researchManager = researchManager;
            var zoom = new Label(LocStrFormatted.Empty);
            Body.Add(zoom);
            this.Observe(() => m_treeView.MinZoom).Do(min => zoom.Value(new LocStrFormatted($"Zoom {min:0.##} to {m_treeView.MaxZoom:0.##}")));
            foreach (ResearchNode node in researchManager.AllNodes.OrderBy(n => n.GridPosition.Y).ThenBy(n => n.GridPosition.X))
                Body.Add(new Label(new LocStrFormatted($"{node.Proto.Id} at {node.GridPosition}")));
        }
    }
}
