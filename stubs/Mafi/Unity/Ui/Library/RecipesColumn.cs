// Stand-in for the game's list of recipe rows (not the game's code).
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class RecipesColumn : Column
    {
        public RecipesColumn(Px? gap = null) : base(gap) { }

        /// <summary>Lays the rows out at least that wide; returns the width they take (nothing is laid out).</summary>
        public Px FinalizeLayout(Px minWidth) => minWidth;
    }
}
