// Stand-in for the game's UI (not the game's code): attaches a unity-points floater to a button.
namespace Mafi.Unity.UiToolkit.Library.Tooltips
{
    public static class UpointsButtonFloaterExtensions
    {
        public static UpointsButtonFloater AttachUpointsFloater(this Button button)
        {
            var floater = new UpointsButtonFloater();
            button.Floater = () => floater;
            return floater;
        }
    }
}
