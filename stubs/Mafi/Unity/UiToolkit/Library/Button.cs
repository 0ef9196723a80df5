// Stand-in for the engine's UI toolkit (not its code): the base of every button; pressing it runs its action.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Button : UiComponent
    {
        /// <summary>The look of a button.</summary>
        public enum Variant
        {
            General,
            Primary,
            IconOnly,
            Unity,
            ToggleGroup,
        }

        public const Variant General = Variant.General;
        public const Variant Primary = Variant.Primary;
        public const Variant IconOnly = Variant.IconOnly;
        public const Variant Unity = Variant.Unity;
        public const Variant ToggleGroup = Variant.ToggleGroup;

        internal Action OnClickAction;

        public override bool IsClickable => true;

        public override void Click() => OnClickAction?.Invoke();
    }
}
