// Stand-in for the game's UI (not the game's code): a table, its rows one below the other.
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class TableUi : Column
    {
        /// <summary>A row of the table's header.</summary>
        public class MainTableRow : Row
        {
        }
    }
}
