/*
 * Draws one clickable column header with a bold label and an arrow icon that shows the sort state.
 * A click passes the stored column key to the table's callback, and the table then calls
 * UpdateSortIndicator on every header.
 */
using System;
using System.Runtime.CompilerServices;
using Mafi;
using Mafi.Localization;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Tweaks.UI.Components;

public class SortableHeader : TableUi.MainTableRow
{
    private readonly Mafi.Unity.UiToolkit.Library.Icon m_sortIcon;
    private readonly string m_columnKey;

    public string ColumnKey => this.m_columnKey;

    public SortableHeader(string label, string columnKey, Action<string> onClick)
    {
        this.m_columnKey = columnKey;
        this.JustifyItemsEnd().Height((Px)44).Class(Cls.clickable).OnClick(() => onClick.Invoke(this.m_columnKey), false);
        Label headerLabel = new Label(label.AsLoc()).FontBold();
        this.m_sortIcon = new Mafi.Unity.UiToolkit.Library.Icon("Assets/Unity/UserInterface/General/UpArrow128.png").Small().Hide();
        Row row = new Row(1.pt());
        row.Add(headerLabel, this.m_sortIcon);
        this.Add(row);
    }

    public void UpdateSortIndicator(bool isSorted, bool isAscending)
    {
        // The icon starts hidden and is shown only on the sorted column. The arrow points up at 0
        // degrees for ascending and is turned 180 degrees for descending.
        this.m_sortIcon.Visible(isSorted);
        if (!isSorted)
            return;
        this.m_sortIcon.Rotate(isAscending ? 0 : 180);
    }
}
