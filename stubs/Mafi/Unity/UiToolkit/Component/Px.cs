// Stand-in for the engine's UI toolkit (not its code): a length; nothing is laid out.
namespace Mafi.Unity.UiToolkit.Component
{
    public readonly struct Px
    {
        public readonly float Value;

        /// <summary>A length the layout chooses.</summary>
        public static readonly Px Auto = new Px(float.NaN);

        public Px(float value) { Value = value; }

        public static explicit operator Px(int value) => new Px(value);
        public static Px operator -(Px px) => new Px(-px.Value);

        public override string ToString() => $"{Value}px";
    }
}
