// Stand-in for the engine's UI toolkit (not its code): the fluent setters of every component.
// Layout and style setters keep nothing (nothing is rendered); the others set the component's state.
using System;
using Mafi.Localization;

namespace Mafi.Unity.UiToolkit.Component
{
    /// <summary>
    /// Fluent setters that write the component's own fields and return it for chaining.
    /// ObserveVisible registers on the owner, so the visibility follows the getter only when the
    /// owner's SyncAll runs. AddCached keeps, per parent in a weak table, every child it has
    /// created. It counts the parent's current children of type T and reuses the cached one at that
    /// position, so after a Clear the same objects come back in order; it creates and caches a new
    /// child only when no cached one is left at that position.
    /// </summary>
    public static class UiComponentExtensions
    {
        /// <summary>Adds the children, in order.</summary>
        public static T Children<T>(this T c, params UiComponent[] children) where T : UiComponent
        {
            c.Add(children);
            return c;
        }

        public static T Enabled<T>(this T c, bool enabled) where T : UiComponent
        {
            c.IsEnabled = enabled;
            return c;
        }

        public static T Visible<T>(this T c, bool visible) where T : UiComponent
        {
            c.IsShown = visible;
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
        public static T AlignItemsStretch<T>(this T c) where T : UiComponent => c;
        public static T AlignItemsStart<T>(this T c) where T : UiComponent => c;
        public static T AlignSelfCenter<T>(this T c) where T : UiComponent => c;
        public static T JustifyItemsCenter<T>(this T c) where T : UiComponent => c;
        public static T Fill<T>(this T c) where T : UiComponent => c;
        public static T AlignSelfStretch<T>(this T c) where T : UiComponent => c;
        public static T JustifyItemsEnd<T>(this T c) where T : UiComponent => c;
        public static T Width<T>(this T c, Px width) where T : UiComponent => c;
        public static T Width<T>(this T c, Percent width) where T : UiComponent => c;
        public static T Height<T>(this T c, Px height) where T : UiComponent => c;
        public static T FlexGrow<T>(this T c, float grow = 1) where T : UiComponent => c;
        public static T StyleGroup<T>(this T c) where T : UiComponent => c;
        public static T FontBold<T>(this T c) where T : UiComponent => c;
        public static T TextRightMiddle<T>(this T c) where T : UiComponent => c;
        public static T Color<T>(this T c, ColorRgba color) where T : UiComponent => c;
        public static T Background<T>(this T c, ColorRgba? color) where T : UiComponent
        {
            c.BackgroundColor = color;
            return c;
        }
        public static T Rotate<T>(this T c, int? degrees) where T : UiComponent => c;

        public static bool IsVisible(this UiComponent c) => c.IsShown;

        /// <summary>Adds the children; returns the component itself.</summary>
        public static T Add<T>(this T c, params UiComponent[] children) where T : UiComponent
        {
            ((UiComponent)c).Add(children);
            return c;
        }

        /// <summary>Runs the action on the component (to reach its parts); returns it.</summary>
        public static T Apply<T>(this T c, Action<T> action) where T : UiComponent
        {
            action(c);
            return c;
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<UiComponent, System.Collections.Generic.List<UiComponent>> s_cached
            = new System.Runtime.CompilerServices.ConditionalWeakTable<UiComponent, System.Collections.Generic.List<UiComponent>>();

        /// <summary>Adds a child of type T, reusing one made before for this place (after a Clear) instead of a new one.</summary>
        public static T AddCached<T>(this UiComponent c) where T : UiComponent, new() => c.AddCached(() => new T());

        public static T AddCached<T>(this UiComponent c, Func<T> create) where T : UiComponent
        {
            var cached = s_cached.GetOrCreateValue(c);
            int index = System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<T>(c.ChildComponents));
            T[] ofType = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(cached));
            T child = index < ofType.Length ? ofType[index] : null;
            if (child == null)
            {
                child = create();
                cached.Add(child);
            }
            c.Add(child);
            return child;
        }
        public static T AbsolutePosition<T>(this T c, Px? left, Px? top, Px? right, Px? bottom, bool fromCenter = false) where T : UiComponent => c;
    }
}
