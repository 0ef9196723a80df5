// Stand-in for the engine's UI toolkit (not its code): a window with a title; the host shows it as a tree.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class Window : Column
    {
        /// <summary>The window's content, below its title.</summary>
        public readonly Column Body = new Column();

        /// <summary>What a window adds to its content's width (its borders).</summary>
        public static readonly Px WINDOW_WIDTH_OVERHEAD = new Px(20);

        public Window(LocStrFormatted title, bool closeOnEscape = true)
        {
            DisplayText = title.Value;
            Add(Body);
        }

        public void Title(LocStrFormatted title) => DisplayText = title.Value;

        /// <summary>The shortcut shown in the title bar.</summary>
        public void ShortcutToShow(string shortcut) => LabelText = shortcut;

        public void WindowSize(Percent width, Px height) { }
        public void WindowSize(Px width, Px height) { }
        public void MakeMovable() { }

        /// <summary>Whether it is shown, in the component it was opened in.</summary>
        public bool IsOpen => ParentComponent != null;

        /// <summary>Shows the window in another one (the stand-in keeps it as that one's child).</summary>
        public void OpenIn(UiComponent parent) => parent.Add(this);

        public void Close() => RemoveFromHierarchy();
        public void EnablePinning() { }
    }
}
