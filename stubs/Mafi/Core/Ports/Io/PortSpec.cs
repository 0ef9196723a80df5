// Stand-in for the game's ports (not the game's code): what a port of a layout is.
namespace Mafi.Core.Ports.Io
{
    public readonly struct PortSpec
    {
        public readonly char Name;
        public readonly IoPortType Type;
        public readonly IoPortShapeProto Shape;
        public readonly bool CanOnlyConnectToTransports;

        public PortSpec(char name, IoPortType type, IoPortShapeProto shape, bool canOnlyConnectToTransports)
        {
            Name = name;
            Type = type;
            Shape = shape;
            CanOnlyConnectToTransports = canOnlyConnectToTransports;
        }
    }
}
