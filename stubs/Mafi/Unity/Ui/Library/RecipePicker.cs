// Stand-in for the game's recipe picker (not the game's code): opened in a panel, a toggle for each
// recipe of the machine, on when it is assigned; pressing one adds or removes the recipe.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Core.Factory.Recipes;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class RecipePicker : Column
    {
        private readonly Func<IEnumerable<RecipeProto>> m_assigned;
        private readonly Func<IEnumerable<RecipeProto>> m_all;
        private readonly Action<IRecipeForUi> m_onAdd;
        private readonly Action<IRecipeForUi> m_onRemove;

        public bool IsOpen => ParentComponent != null;

        public RecipePicker(UiContext context, Func<IEnumerable<RecipeProto>> assigned, Func<IEnumerable<RecipeProto>> all,
            Action<IRecipeForUi> onAdd, Action<IRecipeForUi> onRemove)
        {
            m_assigned = assigned;
            m_all = all;
            m_onAdd = onAdd;
            m_onRemove = onRemove;
            DisplayText = "Recipes";
        }

        public void OpenIn(UiComponent parent)
        {
            Clear();
            foreach (RecipeProto recipe in m_all())
            {
                RecipeProto r = recipe;
                Add(new Toggle(m_assigned().Contains(r)).Label(new LocStrFormatted(r.Id.Value))
                    .OnValueChanged(isOn => (isOn ? m_onAdd : m_onRemove)(r)));
            }
            if (!IsOpen)
                parent.Add(this);
        }

        public void Close() => RemoveFromHierarchy();

        public void FocusSearch() { }
    }
}
