// Stand-in for the engine's UI toolkit (not its code): a Unity cost panel shown on hover over a button.
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.UiToolkit.Library.FloatingPanel
{
    public static class UpointsButtonFloaterExtensions
    {
        public static UpointsButtonFloater AttachUpointsFloater(this Button button, bool showWhenDisabled)
        {
            var floater = new UpointsButtonFloater();
            button.Floater = () => floater;
            return floater;
        }
    }
}
