// Stand-in for the game's localization (not the game's code): a text ready to be shown.
namespace Mafi.Localization
{
    public readonly struct LocStrFormatted
    {
        public static readonly LocStrFormatted Empty = new LocStrFormatted("");

        public readonly string Value;

        public LocStrFormatted(string value) { Value = value; }

        public bool IsEmpty => string.IsNullOrEmpty(Value);
        public bool IsNotEmpty => !IsEmpty;

        public override string ToString() => Value ?? "";
    }
}
