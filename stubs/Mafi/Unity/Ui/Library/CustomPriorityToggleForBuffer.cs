// Stand-in for the game's UI (not the game's code): the import and export priorities of an entity's buffer.
using System;
using Mafi.Core.Entities.Priorities;
using Mafi.Core.Input;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui.Library
{
    public class CustomPriorityToggleForBuffer : UiComponent
    {
        public CustomPriorityToggleForBuffer(IInputScheduler inputScheduler, Func<IEntityWithCustomPriority> entity, string importKey, string exportKey,
            LocStr importTooltip, LocStr exportTooltip)
        {
        }
    }
}
