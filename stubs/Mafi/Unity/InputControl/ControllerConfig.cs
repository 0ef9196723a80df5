// Stand-in for the game's input (not the game's code): the kind of a controller.
namespace Mafi.Unity.InputControl
{
    public readonly struct ControllerConfig
    {
        public static readonly ControllerConfig Menu = new ControllerConfig("Menu");
        public static readonly ControllerConfig Window = new ControllerConfig("Window");
        public static readonly ControllerConfig Tool = new ControllerConfig("Tool");

        public readonly string Name;

        private ControllerConfig(string name) { Name = name; }

        public override string ToString() => Name;
    }
}
