// Stand-in for the engine's UI toolkit (not its code): the part of a panel below its header.
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library
{
    public class PanelSubHeader : Column
    {
        public PanelSubHeader BodyAdd(params UiComponent[] children)
        {
            Add(children);
            return this;
        }
    }
}
