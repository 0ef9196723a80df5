// Stand-in for the engine's UI toolkit (not its code): the fluent setters of every component.
// Layout and style setters keep nothing (nothing is rendered); the others set the component's state.
using System;
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Component
{
    public static class UiComponentExtensions
    {
        public static T Tooltip<T>(this T c, LocStrFormatted tooltip) where T : UiComponent
        {
            c.TooltipText = tooltip.Value;
            return c;
        }

        public static T Label<T>(this T c, LocStrFormatted label) where T : UiComponent
        {
            c.LabelText = label.Value;
            return c;
        }

        public static T Enabled<T>(this T c, bool enabled) where T : UiComponent
        {
            c.IsEnabled = enabled;
            return c;
        }

        public static T Visible<T>(this T c, bool visible) where T : UiComponent
        {
            c.IsVisible = visible;
            return c;
        }

        public static T Show<T>(this T c) where T : UiComponent => c.Visible(true);

        public static T Hide<T>(this T c) where T : UiComponent => c.Visible(false);

        public static T Selected<T>(this T c, bool selected) where T : UiComponent
        {
            c.IsSelected = selected;
            return c;
        }

        /// <summary>Keeps the component visible while the getter says so, observed on the owner.</summary>
        public static T ObserveVisible<T>(this T c, UiComponent owner, Func<bool> isVisible) where T : UiComponent
        {
            owner.Observe(isVisible).Do(visible => c.Visible(visible));
            return c;
        }

        public static T FloaterInteractive<T>(this T c, Func<UiComponent> floater) where T : UiComponent
        {
            c.Floater = floater;
            return c;
        }

        public static T MinWidth<T>(this T c, Percent width) where T : UiComponent => c;
        public static T MaxWidth<T>(this T c, Percent width) where T : UiComponent => c;
        public static T MinWidth<T>(this T c, Px width) where T : UiComponent => c;
        public static T MaxWidth<T>(this T c, Px width) where T : UiComponent => c;
        public static T Gap<T>(this T c, Px gap) where T : UiComponent => c;
        public static T PaddingLeft<T>(this T c, Px padding) where T : UiComponent => c;
        public static T PaddingBottom<T>(this T c, Px padding) where T : UiComponent => c;
        public static T MarginLeft<T>(this T c, Px margin) where T : UiComponent => c;
        public static T MarginTop<T>(this T c, Px margin) where T : UiComponent => c;
        public static T AlignItemsStretch<T>(this T c) where T : UiComponent => c;
        public static T AlignItemsStart<T>(this T c) where T : UiComponent => c;
        public static T AlignSelfCenter<T>(this T c) where T : UiComponent => c;
        public static T JustifyItemsCenter<T>(this T c) where T : UiComponent => c;
        public static T Fill<T>(this T c) where T : UiComponent => c;
    }
}
