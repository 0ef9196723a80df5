// Stand-in for the game's localization (not the game's code): a text with two arguments ({0}, {1}).
namespace Mafi.Localization
{
    public readonly struct LocStr2
    {
        public readonly string Id;
        public readonly string TranslatedString;

        public LocStr2(string id, string translatedString)
        {
            Id = id;
            TranslatedString = translatedString;
        }

        public LocStrFormatted Format(object arg1, object arg2) => new LocStrFormatted(string.Format(TranslatedString, arg1, arg2));

        public override string ToString() => TranslatedString ?? "";
    }
}
