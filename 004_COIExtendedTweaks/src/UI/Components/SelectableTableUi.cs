/*
 * Shows a list of items as a table whose column headers sort the rows and whose rows can be
 * selected with plain, Ctrl and Shift clicks. A header click sets the sort column and direction.
 * SortData then reorders the data list in place and remaps the selected positions, and
 * UpdateDataDisplay rebuilds every row from the cell renderer. Selection is stored as row
 * positions in m_selectedIndices, and m_lastSelectedIndex is the anchor for Shift ranges. m_rows
 * must stay aligned with m_data, so that position i means the same item in both. Each selection
 * change recolors the rows and passes the live selection list to the optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Mafi;
using Mafi.Localization;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.UiToolkit;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;
using UnityEngine;

namespace COIExtended.Tweaks.UI.Components;

/// <summary>
/// The table uses T only through the renderer and comparer delegates, so it needs no knowledge of
/// the item type.
/// </summary>
public class SelectableTableUi<T> : TableUi
{
    /// <summary>
    /// When the caller passes a list, that same list object is stored, so sorting and SetData
    /// reorder or replace its contents.
    /// </summary>
    private readonly List<T> m_data;
    private readonly List<SortableHeader> m_headers;
    private readonly List<ColumnConfig> m_columns;
    private readonly Func<T, string, UiComponent> m_cellRenderer;
    /// <summary>
    /// Returns a negative, zero or positive value for two items under a column key, and SortData
    /// negates the result for descending order.
    /// </summary>
    private readonly Func<T, T, string, int> m_comparer;
    private readonly Action<List<int>> m_onSelectionChanged;
    /// <summary>
    /// Positions into m_data, not items. They are remapped after each sort so that the same items
    /// stay selected.
    /// </summary>
    private readonly List<int> m_selectedIndices;
    /// <summary>
    /// Holds one row per data item in the same order, and is rebuilt together with the display.
    /// </summary>
    private readonly List<CellRow> m_rows;
    private string m_sortColumn;
    private bool m_sortAscending;
    private readonly Column m_dataColumn;
    /// <summary>
    /// Anchor for Shift ranges. A value of -1 means there is no anchor, and a Shift-click then acts
    /// like a plain click.
    /// </summary>
    private int m_lastSelectedIndex;

    private static readonly ColorRgba SELECTED_BG = ColorRgba.Blue.SetA(100);
    private static readonly ColorRgba CELL_BG = ColorRgba.Black.SetA(80);

    /// <summary>
    /// Returns the live internal list, which later clicks and sorts change in place.
    /// </summary>
    public List<int> SelectedIndices => this.m_selectedIndices;

    public SelectableTableUi(List<T> data, List<ColumnConfig> columns, Func<T, string, UiComponent> cellRenderer,
        Func<T, T, string, int> comparer, Action<List<int>> onSelectionChanged = null)
    {
        this.m_data = data ?? new List<T>();
        this.m_columns = columns ?? new List<ColumnConfig>();
        // The fallback renderer draws an empty label, and the fallback comparer treats all items
        // as equal.
        this.m_cellRenderer = cellRenderer ?? ((item, key) => new Label("".AsLoc()));
        this.m_comparer = comparer ?? ((a, b, key) => 0);
        this.m_onSelectionChanged = onSelectionChanged;
        this.m_headers = new List<SortableHeader>();
        this.m_selectedIndices = new List<int>();
        this.m_rows = new List<CellRow>();
        this.m_sortColumn = null;
        this.m_sortAscending = true;
        this.m_lastSelectedIndex = -1;
        Row header = new Row((Px)2);
        header.Add(c => c.AlignItemsStretch().FlexGrow(0f));
        // Headers are created in column order, and CreateHeader records each one in m_headers.
        header.Add(this.m_columns.Select<ColumnConfig, SortableHeader>(config => this.CreateHeader(config)).ToArray<SortableHeader>());
        Column dataColumn = new Column((Px)2);
        dataColumn.Add(c => c.AlignItemsStretch().FlexGrow(1f));
        this.m_dataColumn = dataColumn;
        Column container = new Column((Px)2);
        container.Add(c => c.AlignItemsStretch().FlexGrow(1f));
        container.Add(header);
        container.Add(this.m_dataColumn);
        this.Add(container);
        // No sort column is set yet, so the first display keeps the order of the given list.
        this.UpdateDataDisplay();
    }

    private SortableHeader CreateHeader(ColumnConfig config)
    {
        SortableHeader header = new SortableHeader(config.Label, config.Key, this.OnHeaderClick);
        // The same width is applied to each cell of this column in UpdateDataDisplay, so the
        // headers and cells line up.
        if (config.Width.HasValue)
            header.Width(config.Width.Value.px());
        this.m_headers.Add(header);
        return header;
    }

    private void OnHeaderClick(string columnKey)
    {
        // Clicking the active column flips the direction, while a different column starts in
        // ascending order.
        if (this.m_sortColumn == columnKey)
        {
            this.m_sortAscending = !this.m_sortAscending;
        }
        else
        {
            this.m_sortColumn = columnKey;
            this.m_sortAscending = true;
        }
        // The order matters: sort first, then update the arrows, then rebuild the rows, because
        // the rows read m_data in its new order.
        this.SortData();
        this.UpdateHeaders();
        this.UpdateDataDisplay();
    }

    private void SortData()
    {
        // Without a sort column the data keeps its current order and the selection is left
        // untouched.
        if (string.IsNullOrEmpty(this.m_sortColumn))
            return;
        // Each item is paired with its old position so that selected positions can move with it.
        List<(T, int)> indexedItems = this.m_data.Select<T, (T, int)>((T item, int index) => (item, index)).ToList<(T, int)>();
        indexedItems.Sort((a, b) =>
        {
            int comparison = this.m_comparer.Invoke(a.Item1, b.Item1, this.m_sortColumn);
            return !this.m_sortAscending ? -comparison : comparison;
        });
        List<T> sortedItems = indexedItems.Select<(T, int), T>(x => x.Item1).ToList<T>();

        // Maps each old position to its new one. Example: data [c, a, b] sorted ascending gives
        // the pairs (a,1), (b,2), (c,0). The map is then 1 to 0, 2 to 1 and 0 to 2, so a selection
        // of [0] becomes [2].
        Dictionary<int, int> indexMap = indexedItems.Select<(T, int), (int, int)>((x, i) => (x.Item2, i)).ToDictionary<(int, int), int, int>(x => x.Item1, x => x.Item2);
        // Positions missing from the map are dropped, and Distinct removes repeats.
        List<int> remappedSelection = this.m_selectedIndices.Select<int, int>(i => indexMap.ContainsKey(i) ? indexMap[i] : -1)
            .Where<int>(i => i >= 0).Distinct<int>().ToList<int>();
        this.m_data.Clear();
        this.m_data.AddRange(sortedItems);
        this.m_selectedIndices.Clear();
        this.m_selectedIndices.AddRange(remappedSelection);
        // The Shift anchor follows its item to the new position, or is cleared if it had no valid
        // position.
        this.m_lastSelectedIndex = this.m_lastSelectedIndex < 0 || !indexMap.ContainsKey(this.m_lastSelectedIndex)
            ? -1
            : indexMap[this.m_lastSelectedIndex];
        this.m_onSelectionChanged?.Invoke(this.m_selectedIndices);
    }

    private void UpdateHeaders()
    {
        foreach (SortableHeader header in this.m_headers)
            header.UpdateSortIndicator(header.ColumnKey == this.m_sortColumn, this.m_sortAscending);
    }

    private void UpdateDataDisplay()
    {
        // Rows are rebuilt from scratch each time, so the rows and their click handlers always
        // match the current data positions.
        this.m_dataColumn.Clear();
        this.m_rows.Clear();
        for (int index = 0; index < this.m_data.Count; ++index)
        {
            // The loop counter is copied because every closure made in this loop would otherwise
            // share one variable and see its final value.
            int rowIndex = index;
            CellRow row = new CellRow(1.pt());
            row.Add(c => c.Height((Px)44).FlexGrow(0.0f).Class(Cls.clickable));
            // Three click handlers are attached, and their modifier checks let exactly one act per
            // click: one for no modifier, one for Ctrl without Shift, and one for Shift with or
            // without Ctrl.
            row.OnClick(() =>
            {
                if (IsCtrlHeld() || IsShiftHeld())
                    return;
                Log.Info(
                    $"Row clicked: Index={rowIndex}, Type=Normal");
                this.OnRowClick(rowIndex, false, false);
            }, false);
            row.OnClick(() => {
                if (!IsCtrlHeld() || IsShiftHeld())
                    return;
                Log.Info(
                    $"Row clicked: Index={rowIndex}, Type=Ctrl");
                this.OnRowClick(rowIndex, true, false);
            }, true);
            row.OnClick(() => {
                if (!IsShiftHeld())
                    return;
                Log.Info(
                    $"Row clicked: Index={rowIndex}, Type=Shift");
                this.OnRowClick(rowIndex, false, true);
            }, true);
            foreach (ColumnConfig config in this.m_columns)
            {
                UiComponent cell = this.m_cellRenderer.Invoke(this.m_data[index], config.Key);
                if (config.Width.HasValue)
                    cell.Width(config.Width.Value.px());
                row.Add(cell);
            }
            this.m_dataColumn.Add(row);
            this.m_rows.Add(row);
            // Colours the new row from the current selection straight away.
            this.UpdateRowVisuals(index);
        }
    }

    private void OnRowClick(int index, bool ctrlPressed, bool shiftPressed)
    {
        // A plain click makes this row the only selection and the new anchor.
        if (!ctrlPressed && !shiftPressed)
        {
            this.m_selectedIndices.Clear();
            this.m_selectedIndices.Add(index);
            this.m_lastSelectedIndex = index;
        }
        else if (ctrlPressed && !shiftPressed)
        {
            // Ctrl toggles the row. If the removed row was the anchor, the anchor moves to the
            // last remaining entry, or to -1 when nothing stays selected.
            if (this.m_selectedIndices.Contains(index))
            {
                this.m_selectedIndices.Remove(index);
                if (this.m_lastSelectedIndex == index)
                    this.m_lastSelectedIndex = this.m_selectedIndices.Any<int>()
                        ? this.m_selectedIndices.Last<int>()
                        : -1;
            }
            else
            {
                this.m_selectedIndices.Add(index);
                this.m_lastSelectedIndex = index;
            }
        }
        else if (shiftPressed)
        {
            // Shift with a valid anchor selects the whole inclusive range and leaves the anchor
            // unchanged, so repeated Shift-clicks pivot on one row. Example: with anchor 2, a
            // Shift-click on 5 gives [2, 3, 4, 5], and a following Shift-click on 0 gives [0, 1,
            // 2].
            if (this.m_lastSelectedIndex >= 0 && this.m_lastSelectedIndex < this.m_data.Count)
            {
                this.m_selectedIndices.Clear();
                int rangeStart = Math.Min(this.m_lastSelectedIndex, index);
                int rangeEnd = Math.Max(this.m_lastSelectedIndex, index);
                for (int i = rangeStart; i <= rangeEnd; ++i)
                    this.m_selectedIndices.Add(i);
            }
            else
            {
                this.m_selectedIndices.Clear();
                this.m_selectedIndices.Add(index);
                this.m_lastSelectedIndex = index;
            }
        }
        this.UpdateAllRowVisuals();
        this.m_onSelectionChanged?.Invoke(this.m_selectedIndices);
    }

    private static bool IsCtrlHeld()
    {
        // Reads Unity's live key state, so the modifiers are judged at the moment the handler
        // runs.
        return Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
    }

    private static bool IsShiftHeld()
    {
        return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
    }

    private void UpdateAllRowVisuals()
    {
        for (int index = 0; index < this.m_rows.Count; ++index)
            this.UpdateRowVisuals(index);
    }

    private void UpdateRowVisuals(int index)
    {
        if (index < 0 || index >= this.m_rows.Count)
            return;
        CellRow row = this.m_rows[index];
        row.Background(this.m_selectedIndices.Contains(index)
            ? SelectableTableUi<T>.SELECTED_BG
            : SelectableTableUi<T>.CELL_BG);
    }

    /// <summary>
    /// The selection is cleared before sorting, so SortData has nothing to remap. The new items are
    /// then ordered by the current sort column and direction before the rows are rebuilt.
    /// </summary>
    public void SetData(List<T> newData)
    {
        this.m_data.Clear();
        this.m_data.AddRange(newData ?? new List<T>());
        this.m_selectedIndices.Clear();
        this.m_lastSelectedIndex = -1;
        this.SortData();
        this.UpdateDataDisplay();
        this.m_onSelectionChanged?.Invoke(this.m_selectedIndices);
    }

    public void SelectIndices(IEnumerable<int> indices)
    {
        this.m_selectedIndices.Clear();
        // Out-of-range positions are filtered out, and the last accepted position becomes the
        // Shift anchor.
        this.m_selectedIndices.AddRange(indices.Where<int>(i => i >= 0 && i < this.m_data.Count));
        this.m_lastSelectedIndex = this.m_selectedIndices.Any<int>() ? this.m_selectedIndices.Last<int>() : -1;
        this.UpdateAllRowVisuals();
        this.m_onSelectionChanged?.Invoke(this.m_selectedIndices);
    }

    public void ClearSelection()
    {
        this.m_selectedIndices.Clear();
        this.m_lastSelectedIndex = -1;
        this.UpdateAllRowVisuals();
        this.m_onSelectionChanged?.Invoke(this.m_selectedIndices);
    }

    /// <summary>
    /// Key is passed to the renderer and comparer and is returned by header clicks. Width is in
    /// pixels, and when it is null no width is set.
    /// </summary>
    public struct ColumnConfig
    {
        public string Label;
        public string Key;
        public float? Width;
    }
}
