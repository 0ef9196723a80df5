// Stand-in for the engine's UI toolkit (not its code): the panel shown on hover over a button that
// costs Unity: a title, a description and the cost.
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library.FloatingPanel
{
    public class UpointsButtonFloater : Column
    {
        private readonly Label m_title = new Label();
        private readonly Label m_desc = new Label();
        private readonly Label m_cost = new Label();

        public UpointsButtonFloater()
        {
            Add(m_title, m_desc, m_cost);
        }

        public UpointsButtonFloater Title(LocStrFormatted title)
        {
            m_title.Value(title);
            return this;
        }

        public UpointsButtonFloater Desc(LocStrFormatted desc)
        {
            m_desc.Value(desc);
            return this;
        }

        public UpointsButtonFloater Cost(Upoints cost)
        {
            m_cost.Value(new LocStrFormatted($"Cost: {cost}"));
            return this;
        }

        /// <summary>A text after the cost (a rate, for instance).</summary>
        public Label AddCostSuffix() => AddAndReturn(new Label());
    }
}
