// Stand-in for the game's basic types (not the game's code): a colour of four bytes.
namespace Mafi
{
    public readonly struct ColorRgba
    {
        public static readonly ColorRgba Empty = default;
        public static readonly ColorRgba White = new ColorRgba(255, 255, 255);
        public static readonly ColorRgba Red = new ColorRgba(255, 0, 0);
        public static readonly ColorRgba Green = new ColorRgba(0, 255, 0);
        public static readonly ColorRgba Blue = new ColorRgba(0, 0, 255);
        public static readonly ColorRgba Black = new ColorRgba(0, 0, 0);
        public static readonly ColorRgba Gold = new ColorRgba(255, 215, 0);
        public static readonly ColorRgba DarkDarkGray = new ColorRgba(40, 40, 40);
        public static readonly ColorRgba CornflowerBlue = new ColorRgba(100, 149, 237);
        public static readonly ColorRgba Magenta = new ColorRgba(255, 0, 255);

        public readonly byte R;
        public readonly byte G;
        public readonly byte B;
        public readonly byte A;

        public ColorRgba(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public ColorRgba(float r, float g, float b, float a)
            : this((int)(r * 255 + 0.5f), (int)(g * 255 + 0.5f), (int)(b * 255 + 0.5f), (int)(a * 255 + 0.5f)) { }

        /// <summary>From 0xRRGGBBAA.</summary>
        public ColorRgba(uint rgba) : this((int)(rgba >> 24) & 0xFF, (int)(rgba >> 16) & 0xFF, (int)(rgba >> 8) & 0xFF, (int)rgba & 0xFF) { }

        /// <summary>The same colour with another alpha.</summary>
        public ColorRgba SetA(int a) => new ColorRgba(R, G, B, a);

        /// <summary>From 0xRRGGBB, opaque.</summary>
        public static explicit operator ColorRgba(int rgb) => new ColorRgba((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);

        public bool IsEmpty => R == 0 && G == 0 && B == 0 && A == 0;
        public bool IsNotEmpty => !IsEmpty;

        public static bool operator ==(ColorRgba a, ColorRgba b) => a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        public static bool operator !=(ColorRgba a, ColorRgba b) => !(a == b);
        public override bool Equals(object obj) => obj is ColorRgba other && this == other;
        public override int GetHashCode() => (R, G, B, A).GetHashCode();

        public override string ToString() => $"#{R:X2}{G:X2}{B:X2}{A:X2}";
    }
}
