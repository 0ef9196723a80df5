// Stand-in for the game's UI (not the game's code): a table row of cells.
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class CellRow : Row
    {
        public CellRow(Px? gap = null) : base(gap) { }
    }
}
