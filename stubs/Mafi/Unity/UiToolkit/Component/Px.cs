// Stand-in for the engine's UI toolkit (not its code): a length; nothing is laid out.
namespace Mafi.Unity.UiToolkit.Component
{
    public readonly struct Px
    {
        public readonly float Value;

        public Px(float value) { Value = value; }

        public static Px operator -(Px px) => new Px(-px.Value);

        public override string ToString() => $"{Value}px";
    }
}
