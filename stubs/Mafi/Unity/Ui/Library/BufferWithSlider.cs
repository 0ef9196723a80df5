// Stand-in for the game's UI (not the game's code): a buffer's product, fill and threshold sliders.
using System;
using Mafi.Core.Entities;
using Mafi.Core.Products;
using Mafi.Core.Vehicles;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public class BufferWithSlider : Column
    {
        private readonly Column m_slidersColumn = new Column();
        private Quantity m_quantity;
        private Quantity m_capacity;

        public BufferWithSlider(bool showSliders, bool isCompact)
        {
            Add(m_slidersColumn);
        }

        public override string DisplayValue => $"{m_quantity} / {m_capacity}";

        public BufferWithSlider ProductName(LocStrFormatted name)
        {
            DisplayText = name.Value;
            return this;
        }

        public BufferWithSlider Values(Quantity quantity, Quantity capacity)
        {
            m_quantity = quantity;
            m_capacity = capacity;
            return this;
        }

        /// <summary>Would show what trucks on their way bring or take; no truck runs in the stand-in.</summary>
        public void SetupPendingBarsUpdater(VehicleBuffersRegistry registry, Func<Option<ProductProto>> product, Func<IEntity> entity, Func<Quantity> capacity)
        {
        }

        public static void UpdateImportExportSlidersHelper(BufferSlider importSlider, BufferSlider exportSlider, BufferSlider transportSlider, bool hasCapacity,
            Quantity capacity, Percent importUntil, Percent exportFrom, Percent transportFrom)
        {
            importSlider.Value(importUntil.ToIntPercentRounded(), capacity);
            exportSlider.Value(exportFrom.ToIntPercentRounded(), capacity);
            transportSlider.Value(transportFrom.ToIntPercentRounded(), capacity);
        }
    }
}
