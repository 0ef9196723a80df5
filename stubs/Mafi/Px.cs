// Stand-in for the engine's UI toolkit (not its code): a length; nothing is laid out.
namespace Mafi
{
    public readonly struct Px
    {
        public readonly float Value;

        /// <summary>A length the layout chooses.</summary>
        public static readonly Px Auto = new Px(float.NaN);

        public Px(float value) { Value = value; }

        public static implicit operator Px(int value) => new Px(value);

        public static Px operator +(Px a, Px b) => new Px(a.Value + b.Value);
        public static Px operator -(Px a, Px b) => new Px(a.Value - b.Value);
        public static Px operator *(Px a, int b) => new Px(a.Value * b);

        public static Px operator -(Px px) => new Px(-px.Value);

        public override string ToString() => $"{Value}px";
    }
}
