// Stand-in for the engine's UI toolkit (not its code): the base of every button; pressing it runs its action.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Button : UiComponent
    {
        internal Action OnClickAction;

        public override bool IsClickable => true;

        public override void Click() => OnClickAction?.Invoke();
    }
}
