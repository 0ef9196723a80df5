/*
 * Builds the pieces of a settings panel: a section stacks a title over its children in an indented
 * column, a row lays children side by side, and fixed-percentage text fields, buttons and toggles
 * keep controls aligned from one row to the next.
 */
using Mafi;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Cheats.UI;

public static class ExtendedUIExtensions
{
    public static UiComponent StartNewSection(LocStrFormatted title, params UiComponent[] children)
    {
        // Section = Padding -> Title / children
        Column column = new Column(2.pt());
        column.Add(delegate (Column c)
        {
            c.PaddingLeft(4.pt()).AlignItemsStretch().PaddingBottom(4.pt());
        });
        // The negative left margin cancels the column's 4pt left padding, so the title sits flush
        // while the children stay indented by 4pt.
        column.Add(new Title(title).MarginLeft(-4.pt()));
        column.Add(children);
        return column;
    }

    /// <summary>
    /// Declared as an extension on an array, so callers can write new[] { a, b }.StartNewRow().
    /// </summary>
    public static UiComponent StartNewRow(this UiComponent[] children)
    {
        // Setting Row = Row (spacing) -> Children
        Row row = new Row(2.pt());
        row.Add(delegate (Row c)
        {
            c.AlignItemsStretch();
        });
        row.Add(children);
        return row;
    }

    public static TextField NewStorageTextField()
    {
        return new TextField()
            .SelectAllOnFocus(true)
            .MaxWidth(22.Percent())
            .MinWidth(22.Percent())
            .ForFieldSetMaxWidth(70.px());
    }

    public static ButtonText NewStorageButtonText(string text)
    {
        // Buttons and toggles share the same 33% width, so controls line up across stacked rows.
        return new ButtonText(text.AsLoc(), null)
            .MinWidth(33.Percent())
            .MaxWidth(33.Percent());
    }

    public static Toggle NewStorageToggle()
    {
        return new Toggle(false)
            .MinWidth(33.Percent())
            .MaxWidth(33.Percent());
    }
}
