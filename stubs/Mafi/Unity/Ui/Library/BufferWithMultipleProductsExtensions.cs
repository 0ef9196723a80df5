// Stand-in for the game's UI (not the game's code): the quick-remove button of a buffer; pressing it
// sends the quick-remove command for the entity.
using System;
using Mafi.Core.Entities.Static;
using Mafi.Core.Input;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public static class BufferWithMultipleProductsExtensions
    {
        public static ButtonText AddQuickRemoveButton(BufferWithMultipleProductsUi buffer, IInputScheduler inputScheduler, Func<IEntityWithQuickRemove> entity)
        {
            var button = new ButtonText(Tr.QuickRemove__Action, () => inputScheduler.ScheduleInputCmd(new QuickRemoveProductsCmd(entity().Id)));
            button.Observe(() => entity().GetQuickRemoveCost(out _)).Do(cost => button.TooltipText = $"Costs {cost}");
            buffer.Add(button);
            return button;
        }
    }
}
