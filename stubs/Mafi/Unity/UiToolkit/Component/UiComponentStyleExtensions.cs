// Stand-in for the engine's UI toolkit (not its code): the layout and style setters. Nothing is laid
// out or drawn, so they keep nothing, except the style classes a component carries.
using System;

namespace Mafi.Unity.UiToolkit.Component
{
    /// <summary>
    /// Besides Class and ClassRemove, which edit the Classes set, only three setters here keep
    /// anything. AddManipulator appends to the Manipulators list, SetVisible sets IsShown, and the
    /// Option overload of FloaterInteractive stores a Floater that calls the factory and unwraps
    /// its result through ValueOrNull. Background here takes an int and ignores it, unlike the
    /// ColorRgba? overload in UiComponentExtensions, which stores BackgroundColor. A class name
    /// given twice is kept once, because the set holds each name only once.
    /// </summary>
    public static class UiComponentStyleExtensions
    {
        public static T Class<T>(this T c, params string[] classes) where T : UiComponent
        {
            foreach (string cls in classes)
                c.Classes.Add(cls);
            return c;
        }

        public static T ClassRemove<T>(this T c, string cls) where T : UiComponent
        {
            c.Classes.Remove(cls);
            return c;
        }

        public static T AddManipulator<T>(this T c, object manipulator) where T : UiComponent
        {
            c.Manipulators.Add(manipulator);
            return c;
        }

        public static T Height<T>(this T c, Percent height) where T : UiComponent => c;
        public static T WidthAuto<T>(this T c) where T : UiComponent => c;
        public static T HeightAuto<T>(this T c) where T : UiComponent => c;
        public static T Size<T>(this T c, Px size) where T : UiComponent => c;
        public static T PaddingTopBottom<T>(this T c, Px padding) where T : UiComponent => c;
        public static T PaddingLeftRight<T>(this T c, Px padding) where T : UiComponent => c;
        public static T MarginRight<T>(this T c, Px margin) where T : UiComponent => c;
        public static T AlignItemsCenter<T>(this T c) where T : UiComponent => c;
        public static T AlignItemsEnd<T>(this T c) where T : UiComponent => c;
        public static T AlignSelfEnd<T>(this T c) where T : UiComponent => c;
        public static T JustifyItemsSpaceBetween<T>(this T c) where T : UiComponent => c;
        public static T JustifyItemsSpaceAround<T>(this T c) where T : UiComponent => c;
        public static T MaxHeight<T>(this T c, Px height) where T : UiComponent => c;
        public static T FlexShrink<T>(this T c, float shrink = 1) where T : UiComponent => c;
        public static T Wrap<T>(this T c, bool wrap) where T : UiComponent => c;
        public static T RelativePosition<T>(this T c) where T : UiComponent => c;
        public static T AbsolutePosition<T>(this T c, Px? top = null, Px? right = null, Px? bottom = null, Px? left = null) where T : UiComponent => c;
        public static T AbsolutePosition<T>(this T c, Percent? top = null, Percent? right = null, Percent? bottom = null, Percent? left = null) where T : UiComponent => c;
        public static T AbsolutePosition<T>(this T c, Percent? xPercent, Percent? yPercent = null) where T : UiComponent => c;
        public static T TranslateX<T>(this T c, Percent x) where T : UiComponent => c;
        public static T IgnoreInputPicking<T>(this T c) where T : UiComponent => c;
        public static T OnMouseEnterLeave<T>(this T c, Action onEnter, Action onLeave) where T : UiComponent => c;
        public static T Background<T>(this T c, int rgb) where T : UiComponent => c;
        public static T BorderRight<T>(this T c, Px width, int rgb) where T : UiComponent => c;
        public static T BorderRadiusLeft<T>(this T c, int radius) where T : UiComponent => c;
        public static T Vertical<T>(this T c) where T : UiComponent => c;
        public static T Compact<T>(this T c) where T : UiComponent => c;

        /// <summary>A component shown on hover when the factory gives one.</summary>
        public static T FloaterInteractive<T>(this T c, Func<Option<UiComponent>> floater) where T : UiComponent
        {
            c.Floater = () => floater().ValueOrNull;
            return c;
        }
        public static T Opacity<T>(this T c, float opacity) where T : UiComponent => c;
        public static T FontSize<T>(this T c, int size) where T : UiComponent => c;
        public static T LabelWidth<T>(this T c, Px width) where T : UiComponent => c;
        public static T LabelWidth<T>(this T c, Percent width) where T : UiComponent => c;
        public static T TextColor<T>(this T c, ColorRgba color) where T : UiComponent => c;
        public static T TextAlign<T>(this T c, TextAlignment alignment) where T : UiComponent => c;
        public static T MinHeight<T>(this T c, Px height) where T : UiComponent => c;
        public static T MarginRight<T>(this T c, Percent margin) where T : UiComponent => c;
        public static T MarginLeft<T>(this T c, Percent margin) where T : UiComponent => c;
        public static T SetVisible<T>(this T c, bool visible) where T : UiComponent
        {
            c.IsShown = visible;
            return c;
        }
        public static T TextCenterMiddle<T>(this T c) where T : UiComponent => c;
        public static T TextCenterTop<T>(this T c) where T : UiComponent => c;
        public static T NoTextWrap<T>(this T c) where T : UiComponent => c;
    }
}
