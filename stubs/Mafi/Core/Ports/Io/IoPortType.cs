// Stand-in for the game's ports (not the game's code).
namespace Mafi.Core.Ports.Io
{
    public enum IoPortType
    {
        Any,
        Input,
        Output,
    }
}
