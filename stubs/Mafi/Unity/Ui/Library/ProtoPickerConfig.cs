// Stand-in for the game's UI (not the game's code): how a proto picker lists its protos.
namespace Mafi.Unity.Ui.Library
{
    public class ProtoPickerConfig
    {
        public static readonly ProtoPickerConfig Vehicles = new ProtoPickerConfig();
    }
}
