using Mafi;
using Mafi.Core.Prototypes;
using Mafi.Localization;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Library.Inventory;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using static COIExtended.Tweaks.UI.ExtendedUIExtensions;
using static Mafi.Unity.UiToolkit.Component.UiComponentPaddingExtensions;

namespace COIExtended.Tweaks.UI;

public static class ExtendedUIExtensions
{
    /// <summary>
    /// Makes a new column that starts a section with a title, followed by the given children.
    /// </summary>
    public static UiComponent StartNewSection(LocStrFormatted title, params UiComponent[] children)
    {
        // The 2 pt argument sets the gap between children.
        Column root = new Column(2.pt());
        // The left padding indents the section content, and the title's -4 pt margin cancels it so
        // the heading lines up with the outer edge.
        root.Add((c) => c.PaddingLeft(4.pt()).AlignItemsStretch().PaddingBottom(4.pt()));
        root.Add(new Title(title).MarginLeft(-4.pt()));
        root.Add(children);
        return root;
    }

    public static UiComponent StartNewRow(params UiComponent[] children)
    {
        Row root = new Row(2.pt());
        // Empty styling callback; the row keeps its default layout.
        root.Add((c) => { });
        root.Add(children);
        return root;
    }
    /// <summary>
    /// Makes a 45% width text field with a maximum width of 70 px inside a field set
    /// </summary>
    public static TextField NewTweakTextField()
    {
        // Min and max are both 45%, so the width is fixed at 45% of the parent; the 70 px cap
        // applies only inside a field set.
        return new TextField()
            .SelectAllOnFocus()
            .MaxWidth(45.Percent())
            .MinWidth(45.Percent())
            .ForFieldSetMaxWidth(70.px());
    }
    /// <summary>
    /// Makes an estimated 45% width button with a minimum width of 45%
    /// </summary>
    public static ButtonText NewTweakButtonText(string text)
    {
        // Equal min and max widths pin the button at 45%, so text longer than that space will not
        // widen it.
        return new ButtonText(text.AsLoc())
            .MinWidth(45.Percent())
            .MaxWidth(45.Percent());
    }
    /// <summary>
    /// Makes an estimated 45% width toggle with a minimum width of 45%
    /// </summary>
    public static Toggle NewTweakToggle()
    {
        // Same fixed 45% width as the text fields and buttons, so controls line up in rows.
        return new Toggle().MinWidth(45.Percent())
            .MaxWidth(45.Percent());
    }
}
