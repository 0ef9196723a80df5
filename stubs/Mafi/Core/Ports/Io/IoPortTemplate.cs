// Stand-in for the game's ports (not the game's code): a port of a layout, with its place.
namespace Mafi.Core.Ports.Io
{
    public readonly struct IoPortTemplate
    {
        public readonly PortSpec Spec;
        public readonly RelTile3i RelativePosition;
        public readonly Direction90 RelativeDirection;

        public IoPortTemplate(PortSpec spec, RelTile3i relativePosition, Direction90 relativeDirection)
        {
            Spec = spec;
            RelativePosition = relativePosition;
            RelativeDirection = relativeDirection;
        }

        public char Name => Spec.Name;
        public IoPortType Type => Spec.Type;
        public IoPortShapeProto Shape => Spec.Shape;

        public override string ToString() => $"{Type} {Name} ({Shape?.Id}) at {RelativePosition}";
    }
}
