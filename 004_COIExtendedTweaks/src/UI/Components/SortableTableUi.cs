/*
 * Shows a list of items as rows of cells under clickable column headers, and sorts the rows in
 * place when a header is clicked. The constructor builds a header row and an empty data column,
 * then renders the rows. A header click updates the sort key and direction, sorts the stored list
 * with the caller's comparer, refreshes every header's indicator and rebuilds all rows. The list
 * passed in is kept by reference, so sorting also reorders the caller's list. SetData refills that
 * same list and re-applies the current sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi;
using Mafi.Core.Ui.Library;
using Mafi.Localization;
using Mafi.Unity;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui.Library;
using Mafi.Unity.Ui.Renderers;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace COIExtended.Tweaks.UI.Components;

/// <summary>
/// Base TableUi with sortable columns
/// </summary>
/// <typeparam name="T">Data item type</typeparam>
public class SortableTableUi<T> : TableUi
{
    private readonly List<T> m_data;
    private readonly List<SortableHeader> m_headers;
    private readonly List<ColumnConfig> m_columns;
    private readonly Func<T, string, UiComponent> m_cellRenderer;
    /// <summary>
    /// Called with the current column key; a negative result puts the first item earlier in
    /// ascending order.
    /// </summary>
    private readonly Func<T, T, string, int> m_comparer;
    
    /// <summary>
    /// Null until the first header click, and SortData does nothing while it is null or empty.
    /// </summary>
    private string sortColumn;
    private bool sortAscending;
    private readonly Column m_dataColumn;

    /// <summary>
    /// Configuration for a table column
    /// </summary>
    public struct ColumnConfig
    {
        public string Label;
        public string Key;
        public float? Width;
    }
    
    /// <summary>
    /// Create sortable table
    /// </summary>
    /// <param name="data">List of data items</param>
    /// <param name="columns">Column configurations</param>
    /// <param name="cellRenderer">Function to render cell content for each item and column key</param>
    /// <param name="comparer">Function to compare two items by column key</param>
    public SortableTableUi(
        List<T> data,
        List<ColumnConfig> columns,
        Func<T, string, UiComponent> cellRenderer,
        Func<T, T, string, int> comparer)
    {
        // Null arguments become an empty list, a placeholder label cell and a comparer that calls
        // every pair equal.
        m_data = data ?? new List<T>();
        m_columns = columns ?? new List<ColumnConfig>();
        m_cellRenderer = cellRenderer ?? ((item, key) => new Label("DefLabel".AsLoc()));
        m_comparer = comparer ?? ((a, b, key) => 0);
        m_headers = new List<SortableHeader>();
        sortColumn = null;
        sortAscending = true;
        
        // Create main layout
        Column mainCol = new Column(2.px());
        mainCol.Add(col => col.AlignItemsStretch().FlexGrow(1));
        
        // Header row
        Row headerRow = new Row(2.px());
        headerRow.Add(row => row.AlignItemsStretch().FlexGrow(0));
        
        ((UiComponent)headerRow).Add(m_columns.Select(CreateHeader).ToArray<UiComponent>());
        ((UiComponent)mainCol).Add(headerRow);
        
        // Data rows container
        Column dataColumn = new Column(2.px());
        dataColumn.Add(col => col.AlignItemsStretch().FlexGrow(1));
        m_dataColumn = dataColumn;
        ((UiComponent)mainCol).Add(m_dataColumn);
        
        // Add to table
        ((UiComponent)this).Add(mainCol);
        
        // The first render keeps the given order because no sort column is set yet.
        UpdateDataDisplay();
    }
    
    private SortableHeader CreateHeader(ColumnConfig config)
    {
        SortableHeader header = new SortableHeader(config.Label, config.Key, OnHeaderClick);
        
        // Set width if specified
        if (config.Width.HasValue)
        {
            header.Width(config.Width.Value.px());
        }
        
        // Kept so UpdateHeaders can mark which header is active.
        m_headers.Add(header);
        return header;
    }
    
    /// <summary>
    /// Clicking "name" sorts ascending, clicking "name" again sorts descending, and then clicking
    /// "size" sorts ascending by size.
    /// </summary>
    private void OnHeaderClick(string columnKey)
    {
        if (sortColumn == columnKey)
        {
            // Toggle sort direction
            sortAscending = !sortAscending;
        }
        else
        {
            // New sort column
            sortColumn = columnKey;
            sortAscending = true;
        }
        
        // Sorting has to finish before the display is rebuilt, or the rows would show the old
        // order.
        SortData();
        UpdateHeaders();
        UpdateDataDisplay();
    }
    
    private void SortData()
    {
        if (string.IsNullOrEmpty(sortColumn)) return;
        
        m_data.Sort((a, b) =>
        {
            int result = m_comparer(a, b, sortColumn);
            // Negating the comparer's result reverses the order for descending sorts without a
            // second comparer.
            return sortAscending ? result : -result;
        });
    }
    
    private void UpdateHeaders()
    {
        foreach (SortableHeader header in m_headers)
        {
            // Only the header whose key matches the sort column is marked active; all the others
            // are marked inactive.
            header.UpdateSortIndicator(
                header.ColumnKey == sortColumn,
                sortAscending);
        }
    }
    
    /// <summary>
    /// Discards all existing rows and builds a new row for each item, with one cell per column in
    /// the order the columns were configured.
    /// </summary>
    private void UpdateDataDisplay()
    {
        ((UiComponent)m_dataColumn).Clear();
        
        foreach (T item in m_data)
        {
            CellRow dataRow = new CellRow(1.pt());
            dataRow.Add(row => row
                    .Height(44.px())
                    .FlexGrow(0));
            
            foreach (ColumnConfig config in m_columns)
            {
                UiComponent cell = m_cellRenderer(item, config.Key);
                
                if (config.Width.HasValue)
                {
                    // Cells take the configured column width so they line up with the matching
                    // header.
                    cell.Width(config.Width.Value.px());
                }
                
                ((UiComponent)dataRow).Add(cell);
            }
            
            ((UiComponent)m_dataColumn).Add(dataRow);
        }
    }
    
    /// <summary>
    /// Update data in table and refresh display
    /// </summary>
    public void SetData(List<T> newData)
    {
        // When the caller passes the list already held, clearing it first would empty the source
        // before the copy, so the copy is skipped.
        if (!ReferenceEquals(newData, m_data))
        {
            m_data.Clear();
            // Null clears the table.
            m_data.AddRange(newData ?? new List<T>());
        }
        // New data is shown in the current sort order.
        SortData();
        UpdateDataDisplay();
    }
}
