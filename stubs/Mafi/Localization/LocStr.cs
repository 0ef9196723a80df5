// Stand-in for the game's localization (not the game's code): a text with an id; the stand-in keeps its English text.
namespace Mafi.Localization
{
    public readonly struct LocStr
    {
        public static readonly LocStr Empty = new LocStr("", "");

        public readonly string Id;
        public readonly string TranslatedString;

        public LocStr(string id, string translatedString)
        {
            Id = id;
            TranslatedString = translatedString;
        }

        public static implicit operator LocStrFormatted(LocStr str) => new LocStrFormatted(str.TranslatedString);

        public static implicit operator string(LocStr str) => str.TranslatedString ?? "";

        public override string ToString() => TranslatedString ?? "";
    }
}
