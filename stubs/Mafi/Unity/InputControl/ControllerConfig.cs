// Stand-in for the game's input controller settings (not the game's code).
namespace Mafi.Unity.InputControl
{
    public class ControllerConfig
    {
        public static readonly ControllerConfig Tool = new ControllerConfig("Tool");
        public static readonly ControllerConfig Window = new ControllerConfig("Window");

        public readonly string Name;

        private ControllerConfig(string name) { Name = name; }

        public override string ToString() => Name;
    }
}
